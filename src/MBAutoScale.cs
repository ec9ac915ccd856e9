using UnityEngine;
using App.Layout;

/*
-Make this script attach a game object which need to keep a constant screen size.
 */

[ExecuteInEditMode]
//Keep same scale in screen of the object to which this script is attached.
public class MBAutoScale : MonoBehaviour {
    private const float _threshold = 0.001f;
    public float BaseScale;

    public Transform _transform;
    public Transform _cameraTransform;
    float _lastMagnitude = 0f;

    void OnEnable() {
        // References are cached on the first enable only, so the camera is whichever was
        // Camera.main at that moment.
        if (null == _transform) {
            _transform = transform;
            Camera gameCamera = Camera.main;
            _cameraTransform = gameCamera.transform;
        }
        //make sure gameObject view chaned
        _ForceUpdate();
    }

    public void Init (float baseScale) {
        DebugLog.AssertCondition(null != _transform);
        DebugLog.AssertConditionFormatted(null == collider,
                "The gameObject attched with MBAutoScale should have no collider, for it will be extremely slow down the frame rate.");
        BaseScale = baseScale;

        //make sure gameObject view chaned
        _ForceUpdate();
    }

    void Update() {
        Vector3 dist = _transform.position - _cameraTransform.position;
        float mag = Vector3.SqrMagnitude(dist);
        float delta = mag - _lastMagnitude;
        // Both values are squared distances, so a rescale happens only when the squared distance
        // changes by more than about 0.0316 (the square root of 0.001).
        if (delta * delta > _threshold) {
            _ChangeMagnitude(mag);
        }
    }

    void _ForceUpdate() {
        Vector3 dist = _transform.position - _cameraTransform.position;
        float mag = Vector3.SqrMagnitude(dist);
        _ChangeMagnitude(mag);
    }

    void _ChangeMagnitude(float magnitude) {
        _lastMagnitude = magnitude;
        // Scale grows linearly with camera distance so the on-screen size stays constant; e.g.
        // BaseScale 0.1 at distance 35 gives scale 3.5.
        float kVN = Mathf.Sqrt(magnitude);
        float z = BaseScale * kVN;
        OnLocalScaleChange (z);
    }

    public virtual void OnLocalScaleChange(float localScale) {
        _transform.localScale = new Vector3(localScale,localScale,localScale);
    }

    void OnBecameVisible() {
        enabled = true;
    }

    /// <summary>
    /// Update stops while no camera sees the renderer, and becoming visible turns it back on.
    /// </summary>
    void OnBecameInvisible() {
        enabled = false;
    }
}
