/*
 * On start, puts this object's mesh renderer in the Default sorting layer at order 1.
 */
using UnityEngine;

public class SetSortingLayerForMeshRednerer : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		this.GetComponent<MeshRenderer> ().sortingLayerName = "Default";
		this.GetComponent<MeshRenderer> ().sortingOrder = 1;
	}
}
