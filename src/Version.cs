/*
 * Shows the app version, prefixed with "v.", on this TextMesh at Awake.
 */
using UnityEngine;

public class Version : MonoBehaviour {
	void Awake () {
		GetComponent <TextMesh> ().text = "v." +  Application.version;
	}


}
