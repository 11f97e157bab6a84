/*
 * Each frame it pulls every live particle a fixed fraction, speed times deltaTime, of its
 * remaining distance toward target, so particles slow as they get close.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleAttractorSpeed : MonoBehaviour
{
    private ParticleSystem ps;
    private ParticleSystem.Particle[] m_Particles;
    public Transform target;
    public float speed = 5f;
    private int numParticlesAlive;

    private void Start()
    {
       this.ps = GetComponent<ParticleSystem>();
       if (!GetComponent<Transform>())
            GetComponent<Transform>();
    }
    private void Update()
    {

		ParticleSystem.MainModule psMain = ps.main;

		this.m_Particles = new ParticleSystem.Particle[psMain.maxParticles];
            this.numParticlesAlive = ps.GetParticles(this.m_Particles);
            
        // With speed 5 at 50 fps the step is 0.1, so a particle 10 units away moves 1 unit;
        // LerpUnclamped overshoots the target once the step exceeds 1.
        var step = speed*Time.deltaTime;
            for (int i = 0; i < this.numParticlesAlive; i++)
            {
                m_Particles[i].position = Vector3.LerpUnclamped(m_Particles[i].position, target.position, step);
            }
        ps.SetParticles(m_Particles, numParticlesAlive);	
    }
}
