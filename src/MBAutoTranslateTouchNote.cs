/*
 * Holds a touch note at the screen position of a world point, 35 units in front of the main
 * camera. It shrinks its "LifeTimeAeration" (or "LifeTimeAerationPartner") child from scale 2 down
 * to 1 over the lifetime, and the child stays at 1 after that. Disabling destroys the component.
 */
using UnityEngine;
using App.Layout;

public class MBAutoTranslateTouchNote : MonoBehaviour {
	public float _lifeTime = 0f;
	public float _nowTime = 0f;
	public Vector3 _srcPos;
	public Transform _transform;
	public Transform _aeration;
	public Camera _camera;
	void OnEnable() {
		if (null == _transform) {
			_transform = transform;
			_camera = Camera.main;
		}
	}

    void OnDisable() {
        Destroy(this);
    }

	public void MoveTo (Vector3 srcPos, float lifeTime) {
		DebugLog.AssertCondition(null != _transform);
        _aeration = _transform.Find("LifeTimeAeration");
        if (_aeration == null) {
            _aeration = _transform.Find ("LifeTimeAerationPartner");
        }
		float screnConstant = 35f;
		_srcPos = srcPos;
		Vector3 temp = _camera.WorldToScreenPoint(_srcPos);
		temp.z = screnConstant;
		_transform.position = _camera.ScreenToWorldPoint(temp);
		_lifeTime = lifeTime;
		if (_lifeTime <= 0f)
			_lifeTime = 1.0f;
		_nowTime = 0f;
	}

	void Update() {
		DebugLog.AssertCondition(null != _transform);
        DebugLog.AssertCondition(null != _aeration);
		float zConstant = 35f;
		Vector3 temp = _camera.WorldToScreenPoint(_srcPos);
		temp.z = zConstant;
		_transform.position = _camera.ScreenToWorldPoint(temp);
		
		_nowTime += Time.deltaTime;
        if (_nowTime > _lifeTime) {
            _nowTime = _lifeTime;
        }

        // The clamp above caps the offset at 1. For example, a lifetime of 0.8 at 0.2 s gives
        // offset 0.25 and scale 1.75.
        float offset = _nowTime / _lifeTime;
        Vector3 result = Vector3.one * (2 - offset);
        _aeration.localScale = result;
	}
}
