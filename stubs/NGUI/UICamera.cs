// Stand-in for the UI widget library's UICamera: turns mouse, touch and keyboard input into
// event messages (OnPress, OnClick, OnDrag, OnHover, OnSelect, OnScroll, OnInput, OnKey) sent to
// the objects hit under the pointer, and keeps the current touch and the hovered and selected objects.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum TouchAction { None, Drag }

	public class TouchInfo
	{
		public Vector2 pos;
		public GameObject current;
		public GameObject pressed;
		public GameObject currentHit;
		public TouchAction touchAction;
	}

	public LayerMask eventReceiverMask = -1;
	public bool useController = true;

	public static Camera currentCamera;
	public static TouchInfo currentTouch;
	public static int currentTouchID = -1;
	public static GameObject hoveredObject;
	public static GameObject genericEventHandler;
	public static RaycastHit lastHit;
	public static Vector2 lastTouchPosition;

	static readonly List<UICamera> mList = new List<UICamera>();
	static readonly Dictionary<int, TouchInfo> mTouches = new Dictionary<int, TouchInfo>();
	static GameObject mSelected;

	/// <summary>The object keyboard input goes to; changing it sends OnSelect(false) and OnSelect(true).</summary>
	public static GameObject selectedObject
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			GameObject old = mSelected;
			mSelected = value;
			Notify(old, "OnSelect", false);
			Notify(value, "OnSelect", true);
		}
	}

	/// <summary>The touch with this id (-1 the mouse), or null while it is not down or tracked.</summary>
	public static TouchInfo GetTouch(int id)
	{
		TouchInfo touch;
		mTouches.TryGetValue(id, out touch);
		return touch;
	}

	/// <summary>Sends the event to the object and to the generic event handler.</summary>
	static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		if (genericEventHandler != null && genericEventHandler != go)
			genericEventHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	void OnEnable() { mList.Add(this); }
	void OnDisable() { mList.Remove(this); }

	static GameObject Raycast(Vector2 pos)
	{
		foreach (UICamera ui in mList)
		{
			Camera cam = ui.GetComponent<Camera>();
			if (cam == null) continue;
			RaycastHit hit;
			if (Physics.Raycast(cam.ScreenPointToRay(pos), out hit, cam.farClipPlane - cam.nearClipPlane, ui.eventReceiverMask))
			{
				currentCamera = cam;
				lastHit = hit;
				return hit.collider.gameObject;
			}
		}
		return null;
	}

	void Update()
	{
		// The first enabled UI camera reads the input for all of them.
		if (mList.Count == 0 || mList[0] != this) return;
		if (currentCamera == null) currentCamera = GetComponent<Camera>();
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; ++i)
			{
				Touch t = Input.GetTouch(i);
				Process(t.fingerId, t.position, t.phase == TouchPhase.Began,
					t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			}
		}
		else Process(-1, Input.mousePosition, Input.GetMouseButtonDown(0), Input.GetMouseButtonUp(0));

		float scroll = Input.GetAxis("Mouse ScrollWheel");
		if (scroll != 0f && hoveredObject != null) Notify(hoveredObject, "OnScroll", scroll);
		if (mSelected != null)
		{
			string typed = Input.inputString;
			if (!string.IsNullOrEmpty(typed)) Notify(mSelected, "OnInput", typed);
			if (Input.GetKeyDown(KeyCode.Tab)) Notify(mSelected, "OnKey", KeyCode.Tab);
		}
	}

	static void Process(int id, Vector2 pos, bool down, bool up)
	{
		TouchInfo touch = GetTouch(id);
		if (touch == null)
		{
			// A finger is tracked from its press; the mouse always is.
			if (id != -1 && !down) return;
			mTouches[id] = touch = new TouchInfo { pos = pos };
		}
		currentTouchID = id;
		currentTouch = touch;
		Vector2 delta = pos - touch.pos;
		touch.pos = pos;
		lastTouchPosition = pos;
		touch.current = Raycast(pos);
		touch.currentHit = touch.current != null ? touch.current : genericEventHandler;

		if (id == -1 && hoveredObject != touch.current)
		{
			Notify(hoveredObject, "OnHover", false);
			hoveredObject = touch.current;
			Notify(hoveredObject, "OnHover", true);
		}
		if (down)
		{
			touch.pressed = touch.current;
			touch.touchAction = TouchAction.None;
			Notify(touch.pressed, "OnPress", true);
			selectedObject = touch.pressed;
		}
		else if (touch.pressed != null && delta != Vector2.zero)
		{
			touch.touchAction = TouchAction.Drag;
			Notify(touch.pressed, "OnDrag", delta);
		}
		if (up)
		{
			if (touch.pressed != null)
			{
				Notify(touch.pressed, "OnPress", false);
				if (touch.pressed == touch.current && touch.touchAction != TouchAction.Drag)
					Notify(touch.pressed, "OnClick", null);
			}
			touch.pressed = null;
			if (id != -1) mTouches.Remove(id);
		}
		currentTouch = null;
		currentTouchID = -1;
	}
}
