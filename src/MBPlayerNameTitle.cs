/*
 * Places a name label 4.8 units above the avatar's neck bone each LateUpdate, only while visible.
 * The position is set as rounded screen pixels divided by screen size. A missing neck bone is
 * searched again for a limited number of frames before the script disables itself.
 */
using UnityEngine;


internal class MBPlayerNameTitle : MonoBehaviour
{
    private const float _deltaHeight = 4.8f;
    private const float _threshold = 0.01f;
    Transform _transform;
    Transform _neckTransform;
    Transform _cameraTransform;
    Camera _camera;
    int countDown = 30;

    void Start()
    {
        _transform = transform;
        _neckTransform = ExtendedTransform.GetChildByName(_transform.root, "bip_Neck");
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
        if (null == _camera)
        {
            _camera = Camera.main;
            if (null == _camera)
            {
                return;
            }
            _cameraTransform = _camera.gameObject.transform;
        }

        if (null != _neckTransform)
        {
            Vector3 vector3 = _neckTransform.position;
            Vector3 textPos = new Vector3(vector3.x, vector3.y + _deltaHeight, vector3.z);

            float num8 = Vector3.Dot(textPos - _cameraTransform.position, _cameraTransform.forward);
            if (num8 < 0)
            {
                // Behind the camera the label is moved far off so it does not show.
                _transform.position = new Vector3(9999999f, 9999999f, 9999999f);
            }
            else
            {

                // A label point within 0.1 units of the world origin leaves the label where it is.
                if (textPos.sqrMagnitude > _threshold)
                {

                    Vector3 v = _camera.WorldToScreenPoint(textPos);
                    // E.g. x 640.4 on a 1280-wide screen rounds to 640 and gives 0.5.
                    _transform.position = new Vector3(Mathf.Round(v.x) / Screen.width,
                                                            Mathf.Round(v.y) / Screen.height, 0);
                }
            }
        }
        else
        {
            // countDown starts at 30, so LateUpdate searches 31 more times before disabling.
            if (countDown < 0)
            {
                enabled = false;
                return;
            }
            _neckTransform = ExtendedTransform.GetChildByName(_transform.root, "bip_Neck");
            countDown--;
        }
    }
}
