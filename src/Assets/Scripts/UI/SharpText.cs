/*
 * Every half second, resizes a TextMesh so its font size follows screen pixels per world unit,
 * while fontSize times characterSize stays at sizeInUnits.
 */
using UnityEngine;

public class SharpText : MonoBehaviour {
	public float sizeInUnits;
	public TextMesh textMesh;
	private float sharpness;
	private float timer;
	private float smoothCoef=15f;
	void Start () {
		// Starting above 0.5 makes the first Update size the text at once.
		timer=1;
	}
	void Update () {
		if(timer>=0.5f) {
			timer=0;
			sharpness=Screen.height/(smoothCoef*Camera.main.orthographicSize);
			textMesh.fontSize=Mathf.RoundToInt(sharpness*sizeInUnits);
			textMesh.characterSize=1/sharpness;
		}
		timer+=Time.deltaTime;
	}
}
