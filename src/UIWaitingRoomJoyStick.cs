/*
 * Turns raw touches inside a fixed square on screen into a joystick reading. Init measures the
 * button's screen position once and builds a 150-pixel square around it. Each LateUpdate scans all
 * touches and claims a finger that lands in the square. While that finger stays down, it sets
 * Position to a vector of length at most 1 and moves the button to match. Lifting or cancelling
 * the finger resets the stick. The instance is exposed through Instance and handed to
 * WaitingRoomController on init.
 */
using UnityEngine;
using System.Linq;
using System;
using ActivityControllers;
using ListItems;

public class UIWaitingRoomJoyStick : MBDlgBase
{
    private float _tapTimeWindow = 0.0f;

    private Rect _defaultRect;
    private Vector2 _touchOffset;
    private Vector2 _defaultCenter;
    private Vector2 _defaultSize;
    private GameObject _joyStickButton;

    private bool _isJoystickDown;
    private Camera uiCamera;

    /// <summary>
    /// Id of the finger that owns the stick, or -1 when none does; CurrentFingerID also reports -1
    /// whenever the stick is not down.
    /// </summary>
    private int _lastFingerId = -1;

    private Vector3 _orgPos = Vector3.zero;


    public static UIWaitingRoomJoyStick Instance { get; set; }

    public int CurrentFingerID
    {
        get
        {
            if (_isJoystickDown)
                return _lastFingerId;
            else
                return -1;
        }
    }

    /// <summary>
    /// Stick deflection, from -1 to 1 on each axis with total length capped at 1; it is zero at
    /// rest.
    /// </summary>
    public Vector2 Position;

    private void _FindGameObjects()
    {
        _joyStickButton = transform.Find("subdialog_joyStick/Button_joyStick").gameObject;
        UIHelper.SendInit(_joyStickButton);

        UIButtonColor[] buttons = _joyStickButton.GetComponents<UIButtonColor>();
        foreach (UIButtonColor colorButton in buttons)
        {
            colorButton.enabled = true;
        }
    }

    protected override void OnPostInit()
    {
        this._FindGameObjects();
        Init();
        Instance = this;

        WaitingRoomController controller = UIControllerManager.GetUIController<WaitingRoomController>("UIWaitingRoomController");
        controller.SetJoyStick(this);
    }

    private void OnDrag(GameObject go, Vector2 v)
    {

    }

    private void Init()
    {

        if (uiCamera == null)
        {
            uiCamera = NGUITools.FindCameraForLayer(base.gameObject.layer);
        }
        // The square is fixed from the button's screen position at init time, so it does not
        // follow the button if the layout moves later.
        Vector3 screenPoint = uiCamera.WorldToScreenPoint(this._joyStickButton.gameObject.transform.position);
        _orgPos = this._joyStickButton.gameObject.transform.localPosition;

        _defaultSize = new Vector2(150, 150);
        _defaultCenter = new Vector2(screenPoint.x, screenPoint.y);
        _defaultRect = new Rect(
                _defaultCenter.x - _defaultSize.x * 0.5f,
                _defaultCenter.y - _defaultSize.y * 0.5f,
                _defaultSize.x,
                _defaultSize.y);

        // Half the square, so the button can travel at most 75 pixels from the center on each
        // axis.
        _touchOffset = _defaultSize * 0.5f;
    }

    private void ResetJoyStick()
    {
        _lastFingerId = -1;
        Position = Vector2.zero;
        _joyStickButton.gameObject.transform.localPosition = _orgPos;
        _isJoystickDown = false;
    }

    private void OnDestory()
    {
        Instance = null;
    }

    /// <summary>
    /// Returns true when the other collider is null, or when the joystick collider's near z face
    /// (center minus half depth) is smaller than the other's. A touch that landed on such a control
    /// can still be claimed by the stick.
    /// </summary>
    private bool Cover(BoxCollider bc)
    {
        BoxCollider bc1 = this._joyStickButton.collider as BoxCollider;
        if (bc1 == null)
            return false;

        if (bc == null ||
            bc1.center.z - bc1.size.z / 2 < bc.center.z - bc.size.z / 2)
            return true;

        return false;
    }

    void LateUpdate()
    {
        // 有几个手指头摸着屏幕
        int fingerCount = Input.touchCount;

        for (int i = 0; i < fingerCount; i++)
        {
            var touch = Input.GetTouch(i);
            Vector2 fingerPos = touch.position;

            bool firstTouchOn = _defaultRect.Contains(fingerPos);

            if (firstTouchOn)
            {
                // This check runs on every frame a touch is inside the square, so another finger
                // in the square can take over the stick if its NGUI hit passes the tests below.
                if (_lastFingerId == -1 || _lastFingerId != touch.fingerId)
                {
                    // A finger is claimed only if NGUI has no touch for it, or its hit is the
                    // generic handler, the joystick button itself, or a box collider that Cover
                    // ranks behind the stick; touches on other controls are left to those
                    // controls.
                    if (UICamera.GetTouch(touch.fingerId) == null ||
                        UICamera.GetTouch(touch.fingerId).currentHit == UICamera.genericEventHandler ||
                        UICamera.GetTouch(touch.fingerId).currentHit == this._joyStickButton ||
                        Cover(UICamera.GetTouch(touch.fingerId).currentHit.collider as BoxCollider))
                    {
                        _lastFingerId = touch.fingerId;
                    }
                }
            }

            // 以前touch过，同时现在正在touch
            if (_lastFingerId == touch.fingerId)
            {
                _isJoystickDown = true;

                // Offset from the center divided by half the square's width. With width 150 and
                // center x 400, a finger at x 475 gives 1, and a finger at x 500 gives 1.33, which
                // is clamped to 1.
                Position.x = Mathf.Clamp((fingerPos.x - _defaultCenter.x) / (_defaultRect.width * 0.5f), -1f, 1f);
                Position.y = Mathf.Clamp((fingerPos.y - _defaultCenter.y) / (_defaultRect.height * 0.5f), -1f, 1f);

                // Clamping each axis still allows a corner such as (1,1) with length 1.41;
                // normalizing turns it into about (0.71,0.71), so diagonal travel matches straight
                // travel.
                if (Position.magnitude > 1)
                    Position.Normalize();

                // 转（-1， 1）坐标到真正屏幕上的坐标
                float xPos = _defaultCenter.x + Position.x * _touchOffset.x;
                float yPos = _defaultCenter.y + Position.y * _touchOffset.y;

                float buttonZ = this._joyStickButton.gameObject.transform.position.z;
                // Maps the screen point back to world space, then restores the button's own z so
                // it keeps its depth.
                Vector3 buttonPos = uiCamera.ScreenToWorldPoint(new Vector3(xPos, yPos, buttonZ));
                buttonPos.z = buttonZ;
                this._joyStickButton.gameObject.transform.position = buttonPos;

                // 抬手
                if (touch.phase == TouchPhase.Ended ||
                    touch.phase == TouchPhase.Canceled)
                {
                    // The reset comes after the button was placed this frame, so on release it
                    // snaps back to its stored local position and Position returns to zero.
                    this.ResetJoyStick();
                }
            }
        }
    }

    public bool IsJoystickDown() { return _isJoystickDown; }
}
