using Activities;

using UnityEngine;

/// <summary>
/// Each frame, turns the object about its kept axis (up or right) so that it faces the main camera.
/// </summary>
internal class MBBillboarding : MonoBehaviour
{
    private GameObject _camera;
    public BillboardAxis axis;

    private void Update()
    {
        // Searches for the camera by tag until one is found, then keeps it.
        if (null == _camera)
        {
            _camera = GameObject.FindGameObjectWithTag("MainCamera");
            if (null == _camera)
                return;
        }

        Vector3 toCamera = (_camera.transform.position - transform.position).normalized;
        float forwardDot = Vector3.Dot(toCamera, transform.forward);

        Vector3 keptAxis = (axis == BillboardAxis.Up) ? transform.up : transform.right;
        float axisDot = Vector3.Dot(toCamera, keptAxis);
        // The direction to the camera is projected onto the plane normal to the kept axis, so
        // the kept axis itself does not tilt.
        Vector3 target = (toCamera - keptAxis * axisDot).normalized;

        Vector3 position = transform.position;
        // The position is moved to zero and then restored around the rotation, so the object's
        // position stays the same.
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.FromToRotation(transform.forward, target) * transform.rotation;
        transform.position = position;
    }
}
