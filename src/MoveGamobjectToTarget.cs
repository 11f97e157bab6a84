/*
 * Moves this object toward a target over about timeToMove seconds, either straight or along a
 * curve. Start fixes a constant speed and a starting heading. Each Update blends that heading into
 * the current direction to the target and steps along the result. It also pins z to -1, and once
 * time runs past timeToMove it turns off the trail and then stops the particles.
 */
using UnityEngine;

public class MoveGamobjectToTarget : MonoBehaviour {
public bool directionIsCurved;
public float timeToMove;
private float speed;
private float timeAllreadySpendMoving;
public GameObject target;
private Transform targetTransform;
private Transform thisTransform;
private Vector3 directionToTarget;
private Vector3 randomDirection;
private new ParticleSystem particleSystem;
private TrailRenderer trailRenderer;

void Start(){
	timeAllreadySpendMoving = 0;
	targetTransform = target.GetComponent<Transform> ();
	thisTransform = gameObject.GetComponent<Transform> ();
	// Speed comes from the distance at Start, so 10 units with timeToMove 2 gives 5 units per
	// second; a target that moves changes the path length but not the speed.
	speed = ((targetTransform.position-thisTransform.position).magnitude) / timeToMove;
	directionToTarget = (targetTransform.position - thisTransform.position).normalized;
	// Integer Random.Range excludes its maximum, so the tilt is -40 to 54 degrees; a tilted vector
	// pointing left becomes straight down, and one pointing up becomes straight right.
	int rotationAngle = Random.Range (-40, 55);
	randomDirection = (Quaternion.Euler (0, 0, rotationAngle) * directionToTarget).normalized;
	if (randomDirection.x < 0) {
		randomDirection = new Vector3(0, -1, 0);
	}
	else if(randomDirection.y > 0){
		randomDirection = new Vector3(1, 0, 0);
	}
	
	if (!directionIsCurved) {
		randomDirection = new Vector3 (0, 0, 0);
	}
	particleSystem = gameObject.GetComponent<ParticleSystem> ();
	trailRenderer = gameObject.GetComponent<TrailRenderer> ();
}

void Update(){
	if (target != null) {
		Vector2 thisGameObject2dPosition = new Vector2(thisTransform.position.x, thisTransform.position.y);
		Vector2 target2dPosition = new Vector2(targetTransform.position.x, targetTransform.position.y);

		float currentDistanceToTarget = (thisGameObject2dPosition - target2dPosition).magnitude;
		
		if (timeAllreadySpendMoving > timeToMove*1.2f) {
			if (particleSystem != null) {
				particleSystem.Stop ();
			}
		}
		
		if (timeAllreadySpendMoving > timeToMove*1) {
			if (trailRenderer != null) {
				trailRenderer.enabled = false;
			}
		}
		
		directionToTarget = (targetTransform.position - thisTransform.position).normalized;
		// The weight rises from 0 to 1 over timeToMove and then stays at 1, so at halfway the
		// heading is an even mix; when the path is not curved, the zero starting heading leaves
		// only the target direction.
		float partOfTimeSpend = Mathf.Min (timeAllreadySpendMoving / timeToMove, 1f);
		Vector3 directionToMove = ((randomDirection * (1 - partOfTimeSpend) + directionToTarget * partOfTimeSpend).normalized);
		
		Vector3 wayToMove = (speed) * Time.deltaTime * directionToMove;

		thisTransform.position = thisTransform.position + wayToMove;
		
		thisTransform.position = new Vector3 (thisTransform.position.x, thisTransform.position.y, -1f);
		timeAllreadySpendMoving = timeAllreadySpendMoving + Time.deltaTime;

	}
}
}
