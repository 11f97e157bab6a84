/*
 * Pulls live particles toward target at a speed that rises linearly with time since Start. The
 * speed is scaled by the emitter-to-target distance measured once at Start.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleAttractorTime : MonoBehaviour
{
    private ParticleSystem ps;
    private ParticleSystem.Particle[] m_Particles;
    public Transform target;
    public float time = 5f;

    private float remainingTime;
    private float lifeTime;
    private  int numParticlesAlive;
    private float totalDistance;

    private void Start()
    {
        this.ps = GetComponent<ParticleSystem>();
        if (!GetComponent<Transform>())
            GetComponent<Transform>();
        lifeTime = 0;
        remainingTime = time;
        totalDistance = (target.position - gameObject.GetComponent<Transform>().position).magnitude;
        print("distance = " + totalDistance);
    }
    private void Update()
    {
        float part = lifeTime / time;
        // A particle's allowed move is 2*(lifeTime/time)*(distance/time) per second; this ramp
        // adds up to exactly totalDistance after time seconds. With time 5 and distance 10, the
        // rate is 2 units per second at 2.5 s and 4 units per second at 5 s, and MoveTowards never
        // passes the target.
        float step = Time.deltaTime * (totalDistance / time);

		ParticleSystem.MainModule psMain = ps.main;
		this.m_Particles = new ParticleSystem.Particle[psMain.maxParticles];
		this.numParticlesAlive = ps.GetParticles(this.m_Particles);
				   
		for (int i = 0; i < this.numParticlesAlive; i++){

 	           m_Particles[i].position = Vector3.MoveTowards(m_Particles[i].position, target.position, 2*part*step);

        }
        ps.SetParticles(m_Particles, numParticlesAlive);

        lifeTime += Time.deltaTime;
    }
}
