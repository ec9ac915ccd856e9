/*
 * Each frame, places this object at the screen position of a point 4 units above the parent's
 * "bip_Neck" bone. The position is given as fractions of screen width and height. The component
 * turns itself on and off as the renderer becomes visible or invisible.
 */
using UnityEngine;

class MBBabyNameTitle : MonoBehaviour
{
    const float _deltaHeight = 4f;
    const float _threshold = 0.01f;

    Transform _transform;
    Transform _neckTransform;
    Transform _cameraTransform;
    Camera _camera;

    void Start()
    {
        _transform = transform;
        _neckTransform = ExtendedTransform.GetChildByName(_transform.parent, "bip_Neck");
    }
    void OnBecameVisible()
    {
        enabled = true;
    }
    void OnBecameInvisible()
    {
        enabled = false;
    }
    void LateUpdate()
    {


        // The main camera is looked up on first use and cached; with no camera the frame is
        // skipped.
        if (null == _camera)
        {
            _camera = Camera.main;
            if (null == _camera) return;

            _cameraTransform = _camera.gameObject.transform;
        }

        if (null != _neckTransform)
        {
            Vector3 pos = _neckTransform.position;
            Vector3 targetPos = new Vector3(pos.x, pos.y + _deltaHeight, pos.z);
            float dot = Vector3.Dot(targetPos - _cameraTransform.position, _cameraTransform.forward);
            // A negative dot product means the point is behind the camera, so the title is moved
            // to (-1,-1,-1), outside the 0 to 1 screen range.
            if (dot < 0)
            {
                _transform.position = new Vector3(-1, -1, -1);
            }
            else if (targetPos.sqrMagnitude > _threshold)
            {
                Vector3 worldToScreen = _camera.WorldToScreenPoint(targetPos);
                // Example: a screen x of 960.4 rounds to 960, and 960 / 1920 gives 0.5.
                _transform.position = new Vector3(Mathf.Round(worldToScreen.x) / Screen.width, Mathf.Round(worldToScreen.y) / Screen.height, 0);
            }
        }
        else
        {
            // Without a neck bone there is no point to follow, so updates stop.
            enabled = false;
        }
    }
}
