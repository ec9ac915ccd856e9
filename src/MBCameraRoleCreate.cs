/*
 * Zooms the camera by turning the mouse scroll wheel into a field-of-view change of scroll × -900
 * per second, so scrolling up narrows the view, and clamps the result to 30–80 degrees.
 */
using UnityEngine;
using App.Layout;

[RequireComponent(typeof(Camera))]
internal class MBCameraRoleCreate : MonoBehaviour {
    private const float MIN_FOV = 30;
    private const float MAX_FOV = 80;

    void Start()
    {
    }

	void Update() {
        float _scroll = Input.GetAxis("Mouse ScrollWheel");
        if (!FloatUtil.IsZero(_scroll))
            _LookNearFar(_scroll * -900);
    }

    private void _LookNearFar(float speed)
    {
        camera.fieldOfView += speed * Time.deltaTime;

        camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, MIN_FOV, MAX_FOV);
    }
}
