/*
 * After changeTime seconds, swaps the scene's main camera for getCamera. The current main camera
 * is untagged and deactivated, getCamera's object is tagged MainCamera and activated, and this
 * component then removes itself so the swap happens only once.
 */
using UnityEngine;

[AddComponentMenu("ArtCode/Camera Changer")]
public class tp_CameraChanger : MonoBehaviour {
    public Camera getCamera;
    public float changeTime = 5;

    private GameObject currentCameraGO;
    private Camera mainCamera;
    private GameObject changeCamera;

    void Start()
    {
        changeCamera = getCamera.gameObject;
    }

    void Update()
    {
        changeTime -= Time.deltaTime;
        mainCamera = Camera.main;
        if (changeTime <= 0 && null != mainCamera && null != changeCamera )
        {
            mainCamera.tag = "Untagged";
            mainCamera.gameObject.SetActive(false);
            changeCamera.tag = "MainCamera";
            changeCamera.gameObject.SetActive(true);
            Destroy(this);
        }
    }
}
