/*
 * Turns this object every frame to face lookAtTransform, when one is assigned.
 */
using UnityEngine;

[AddComponentMenu("ArtCode/Camera Look At")]
public class tp_CameraLookAt : MonoBehaviour
{
    void Start()
    {
	}
	
	void Update()
    {
        if (lookAtTransform != null)
        {
            transform.LookAt(lookAtTransform);
        }
	}
	
    public Transform lookAtTransform;
}
