using UnityEngine;

// on the main camera; MenuManager keeps a reference to it and calls nothing of it
public class CameraAspectScript : MonoBehaviour
{
}
