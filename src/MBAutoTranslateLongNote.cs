/*
 * Animates both ends of a long note along one screen-space line. The object itself travels from
 * the source to the destination point over the lifetime, and its "button_end" child makes the same
 * trip after a hold delay. MoveTo sets the path and restarts the clock. Update places both ends
 * each frame, 35 units from the main camera, then asks the attached MBLongNote to refresh its
 * connection.
 */
using UnityEngine;
using App.Layout;

public class MBAutoTranslateLongNote : MonoBehaviour {
    public float _lifeTime = 0f;
    public float _deltaTime = 0f;
    public float _nowTime = 0f;
    public Vector3 _srcPos;
    public Vector3 _destPos;
    public MBLongNote _longNote;
    public Transform _transform;
    public Transform _transformEnd;
    public Camera _camera;
    void OnEnable() {
        if (null == _transform) {
            _camera = Camera.main;
            _transform = transform;
            _transformEnd = transform.Find ("button_end");
            _longNote = gameObject.GetComponent<MBLongNote>();
        }
    }
    
    public void MoveTo (Vector3 srcPos, Vector3 destPos, float lifeTime, float deltaTime) {
        DebugLog.AssertCondition (null != _transform);
        float zConstant = 35f;
        _destPos = destPos;
        _destPos.z = zConstant;
        _srcPos = srcPos;
        _srcPos.z = zConstant;
        _transform.position = _camera.ScreenToWorldPoint (_srcPos);
        _lifeTime = lifeTime;
        if (_lifeTime <= 0f)
            _lifeTime = 1.0f;
        _deltaTime = deltaTime;
        // A negative delay becomes zero, so the tail starts moving together with the head.
        if (_deltaTime < 0f)
            _deltaTime = 0f;
        _nowTime = 0f;
    }
    
    void Update() {
        // Returns early when no "button_end" child was found, which leaves the head unmoved as
        // well.
        if (_transform == null || _transformEnd == null) {
            return;
        }
        
        _nowTime += Time.deltaTime;
        if (_nowTime < _lifeTime) {
            float offset = _nowTime / _lifeTime;
            Vector3 result = _camera.ScreenToWorldPoint(Vector3.Lerp(_srcPos, _destPos, offset));
            _transform.position = result;
        }
        else {
            Vector3 result = _camera.ScreenToWorldPoint(_destPos);
            _transform.position = result;
        }
        
        // The tail waits at the source for deltaTime, then follows the head's path on its own
        // shifted clock. For example, with lifeTime 2 and deltaTime 1, at 1.5 s the head is 0.75
        // of the way and the tail 0.25.
        if (_nowTime < _deltaTime) {
            Vector3 result = _camera.ScreenToWorldPoint(_srcPos);
            _transformEnd.position = result;
        }
        else if (_nowTime < (_deltaTime + _lifeTime)){
            float offset = (_nowTime - _deltaTime) / _lifeTime;
            Vector3 result = _camera.ScreenToWorldPoint(Vector3.Lerp(_srcPos, _destPos, offset));
            _transformEnd.position = result;
        }
        else {
            Vector3 result = _camera.ScreenToWorldPoint(_destPos);
            _transformEnd.position = result;
        }

        if (_longNote != null) {
            _longNote.UpdateConnection();
        }
    }
}
