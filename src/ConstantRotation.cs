/*
 * Spins the object about its Y axis.
 */
using UnityEngine;

public class ConstantRotation : MonoBehaviour {

	Transform transform;
	public float degreesInSecond;

	void Awake(){
		transform = GetComponent<Transform> ();
	}

	void Update () {
		// Scaling by frame time makes a value of 90 turn the object a quarter circle per second.
		float rotationAngle = degreesInSecond * Time.deltaTime;
		transform.Rotate (new Vector3 (0, rotationAngle, 0));
	}
}
