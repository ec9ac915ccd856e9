/*
 * Pins a long touch note to the screen position of a world point and animates two rings found
 * under "LongLifeTimeAeration" or "LongLifeTimeAerationPartner". "In" spins and shrinks from scale
 * 2 to 1 over the lifetime, and then "Out" spins and shrinks the same way over the hold time.
 * MoveTo must run before Update does anything, because it finds the rings and records their
 * starting rotations; OnDisable puts those rotations back before it destroys this component.
 */
using UnityEngine;
using App.Layout;

public class MBAutoTranslateLongTouchNote : MonoBehaviour {
    public float _lifeTime = 0f;
    public float _deltaTime = 0f;
    public float _nowTime = 0f;
    public float _inRotateSpeed = 0f;
    public float _outRotateSpeed = 0f;
    public Vector3 _srcPos;
    public Transform _transform;
    public Transform _aerationIn;
    public Transform _aerationOut;
    public Transform _gfx;
    public Camera _camera;
    private Quaternion _aerationInOldRotation;
    private Quaternion _aerationOutOldRotation;
    void OnEnable() {
        if (null == _transform) {
            _transform = transform;
            _camera = Camera.main;
        }
        // Hides the gfx subtree whenever the component is enabled; MoveTo hides it again after
        // looking it up.
        ActiveGFX(false);
    }

    void OnDisable() {
        if (_aerationIn != null && _aerationOut != null) {
            _aerationIn.localRotation = _aerationInOldRotation;
            _aerationOut.localRotation = _aerationOutOldRotation;
        }
        // Disabling removes the component, so a later use needs a new
        // MBAutoTranslateLongTouchNote.
        Destroy(this);
    }

    public void ActiveGFX (bool active) {
        if (null != _gfx) {
            _gfx.gameObject.SetActive(active);
            // Each direct child is toggled along with the gfx object itself, so children that were
            // switched off on their own take the same state.
            foreach (Transform child in _gfx.transform) {
                child.gameObject.SetActive(active);
            }
        }
    }
    
    public void MoveTo (Vector3 srcPos, float lifeTime, float deltaTime) {
        DebugLog.AssertCondition (null != _transform);
        float zConstant = 360f;
        _aerationIn = _transform.Find("LongLifeTimeAeration/In");
        if (_aerationIn == null) {
            _aerationIn = _transform.Find("LongLifeTimeAerationPartner/In");
        }
        _aerationInOldRotation = _aerationIn.localRotation;

        _aerationOut = _transform.Find("LongLifeTimeAeration/Out");
        if (_aerationOut == null) {
            _aerationOut = _transform.Find("LongLifeTimeAerationPartner/Out");
        }
        _aerationOutOldRotation = _aerationOut.localRotation;

        _gfx = _transform.Find("LongLifeTimeAeration/Out/gfx");
        if (_gfx == null) {
            _gfx = _transform.Find("LongLifeTimeAerationPartner/Out/gfx");
        }
        ActiveGFX(false);

        _inRotateSpeed = -450f;
        if (deltaTime == 0) {
            _outRotateSpeed = 0;
        }
        else {
            // 360 degrees divided by the hold time makes "Out" turn once during the hold. For
            // example, deltaTime 0.5 gives 720 degrees per second, and a zero hold leaves it
            // still.
            _outRotateSpeed = zConstant/ deltaTime;
        }
        float screnConstant = 35f;
        _srcPos = srcPos;
        Vector3 temp = _camera.WorldToScreenPoint(_srcPos);
        temp.z = screnConstant;
        _transform.position = _camera.ScreenToWorldPoint(temp);
        _lifeTime = lifeTime;
        if (_lifeTime <= 0f)
            _lifeTime = 1.0f;
        _deltaTime = deltaTime;
        if (_deltaTime < 0f)
            _deltaTime = 0f;
        _nowTime = 0f;
    }
    
    void Update() {
        DebugLog.AssertCondition(null != _transform);
        float zConstant = 35f;
        // The note is placed again every frame from the world point, so it follows the camera if
        // the camera moves.
        Vector3 temp = _camera.WorldToScreenPoint(_srcPos);
        temp.z = zConstant;
        _transform.position = _camera.ScreenToWorldPoint(temp);

        _nowTime += Time.deltaTime;
        if (_aerationIn != null && _aerationOut != null) {
            if (_nowTime < _lifeTime) {
                float offset = _nowTime / _lifeTime;
                Vector3 result = Vector3.one * (2 - offset);
                _aerationIn.localScale = result;
                _aerationOut.localScale = Vector3.one * 2;
            }
            else {
                _aerationIn.localScale = Vector3.one;
                if (_nowTime < (_deltaTime + _lifeTime)){
                    // This is reached only when deltaTime is positive: with a zero hold, the
                    // condition above is false once the lifetime ends, so this never divides by
                    // zero.
                    float offset = (_nowTime - _lifeTime) / _deltaTime;
                    Vector3 result = Vector3.one * (2 - offset);
                    _aerationOut.localScale = result;
                }
                else {
                    _aerationOut.localScale = Vector3.one;
                }
                // "Out" keeps rotating after its shrink ends, for as long as the component runs.
                _aerationOut.localRotation = Quaternion.Euler(_aerationOut.localRotation.eulerAngles.x,
                    _aerationOut.localRotation.eulerAngles.y,
                    _aerationOut.localRotation.eulerAngles.z + _outRotateSpeed * Time.deltaTime);
            }
            _aerationIn.localRotation = Quaternion.Euler(_aerationIn.localRotation.eulerAngles.x,
                _aerationIn.localRotation.eulerAngles.y,
                _aerationIn.localRotation.eulerAngles.z + _inRotateSpeed * Time.deltaTime);
        }
    }
}
