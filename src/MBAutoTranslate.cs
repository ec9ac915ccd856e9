/*
 * Slides its object along a straight line between two screen points over a lifetime, keeping it 35
 * world units in front of the main camera. MoveTo sets the path and restarts the clock, then
 * Update interpolates each frame.
 */
using UnityEngine;
using App.Layout;

public class MBAutoTranslate : MonoBehaviour {
    public float _lifeTime = 0f;
    public float _nowTime = 0f;
    public Vector3 _srcPos;
    public Vector3 _destPos;
    public Transform _transform;
    public Camera _camera;
    void OnEnable() {
        if (null == _transform) {
            _transform = transform;
            _camera = Camera.main;
        }
    }

    public void MoveTo (Vector3 srcPos, Vector3 destPos, float lifeTime) {
        DebugLog.AssertCondition(null != _transform);
        float zConstant = 35f;
        _destPos = destPos;
        _destPos.z = zConstant;
        _srcPos = srcPos;
        _srcPos.z = zConstant;
        _transform.position = _camera.ScreenToWorldPoint (_srcPos);
        _lifeTime = lifeTime;
        // A zero or negative lifetime becomes one second, so the division in Update never divides
        // by zero.
        if (_lifeTime <= 0f)
            _lifeTime = 1.0f;
        _nowTime = 0f;
    }

    void Update() {
        DebugLog.AssertCondition(null != _transform);

        _nowTime += Time.deltaTime;
        if (_nowTime > _lifeTime) {
            _nowTime = _lifeTime;
        }

        float offset = _nowTime / _lifeTime;
        Vector3 result = _camera.ScreenToWorldPoint(Vector3.Lerp(_srcPos, _destPos, offset));
        _transform.position = result;
    }
}
