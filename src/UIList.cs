/*
 * Turns presses and drags on a UIListView's object into scrolling of that list, with rubber-band
 * resistance past the edges, momentum after release and a spring back into the clip rect. OnPress
 * lets one touch own the list, and OnDrag projects that touch onto a plane fixed at the press
 * point. OnDrag passes the local-space step to Drag, which builds momentum, clips the step with
 * CutToEdge and moves the list. After release, LateUpdate feeds momentum through ApplyMementum
 * until it falls to autoListMoveThreshold, and then GiveupControl hands the list back to its own
 * spring. Scroll bars are kept as paths from the scene root; Update writes them and Start resolves
 * them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using App.Layout;
using DanceGame;

[ExecuteInEditMode]
public class UIList : MonoBehaviour, IAlphaTarget
{
	/// <summary>
	/// Sentinel meaning no touch owns the list; OnPress, GetTouchPos and LateUpdate test against
	/// it.
	/// </summary>
	private const int InvalidTouchID = -10;
	/// <summary>
	/// Path from the top-most ancestor to the vertical scroll bar, in the form GetPathOf builds and
	/// RestoreScrollBar resolves.
	/// </summary>
	public string _vscrollPath = string.Empty;
	public string _hscrollPath = string.Empty;
	private UIListView _myList;

	public enum SnapMode
	{
		None = 0,
		Start2 = 1,
		End = 2
	}

	public enum ScrollBarVisibility
	{
		Never = 0,
		Auto = 1,
		Always = 2
	}
    public int itemCount = 1;
	public string _itemType = string.Empty;
	public delegate void DragOverHandler();
	public delegate void DragFinishedHandler();
	public DragFinishedHandler onDragFinished;
	/// <summary>
	/// Whether the mouse or finger is pressing this List.
	/// </summary>
	private bool _isPressing;
	/// <summary>
	/// Id of the touch that owns the list. OnPress ignores other touches while it is set, and a
	/// release resets it.
	/// </summary>
	private int _touchID = InvalidTouchID;
	/// <summary>
	/// World-space point on _plane where the owning touch was last seen; OnDrag measures each step
	/// from it.
	/// </summary>
	private Vector3 _lastPos = new Vector3(0f, 0f, 0f);
	/// <summary>
	/// True from press until GiveupControl. While it is set, the list's own spring stays disabled
	/// and ApplyMementum may move the list.
	/// </summary>
	private bool _controlled;
    private UIListView _targetList;
	/// <summary>
	/// Velocity in list-local units, built up by Drag and decayed every frame by ApplyMementum.
	/// </summary>
	private Vector2 _momentum = new Vector2(0f, 0f);
	/// <summary>
	/// Plane through the press point, perpendicular to the list's facing, onto which OnDrag
	/// projects the touch ray.
	/// </summary>
	private Plane _plane;
	private Transform __cachedTrans;
	public UIList.DragOverHandler OnDragOver;

	/// <summary>
	/// Seconds without press, drag or momentum before LateUpdate forces a release of a touch whose
	/// release never arrived (one no longer down).
	/// </summary>
	public float lostControlTime = 1f;
	/// <summary>
	/// Time.time of the last press, drag or momentum step, read by the LateUpdate timeout.
	/// </summary>
	private float lastControl;
	public bool restrictWithinPanel = true;
	public bool restrictMomentum = true;
	public float topDragScale = 0.5f;
	public float rightDragScale = 0.5f;
	public float bottomDragScale = 0.5f;
	public float leftDragScale = 0.5f;
	/// <summary>
	/// Whether the list snap back to panel when it goes upward
	/// </summary>
	public bool sprintToClipPanelOnTop = true;
	/// <summary>
	/// Whether the list snap back to panel when it goes downward
	/// </summary>
	public bool sprintToClipPanelOnBottom = true;
	/// <summary>
	/// Whether the list snap back to panel when it goes rightward
	/// </summary>
	public bool sprintToClipPanelOnRight = true;
	/// <summary>
	/// Whether the list snap back to panel when it goes leftward
	/// </summary>
	public bool sprintToClipPanelOnLeft = true;
	/// <summary>
	/// Per-axis multiplier on drag steps; a zero component locks that axis, e.g. (0, 1, 1) scrolls
	/// only vertically.
	/// </summary>
	public Vector3 scale = new Vector3(1f, 1f, 1f);
	/// <summary>
	/// Percentage of each drag step added to momentum, before the 0.67 blend in Drag.
	/// </summary>
	public float momentumAmount = 35f;
	/// <summary>
	/// Momentum magnitude at or below which a release or a glide ends and control is given up.
	/// </summary>
	public float autoListMoveThreshold = 10f;
	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;
	public UIList.ScrollBarVisibility showScrollBars = UIList.ScrollBarVisibility.Auto;

	/// <summary>
	/// Static, so turning it off stops OnDrag for every UIList at once.
	/// </summary>
	public static bool EnableDrag = true;

    #region new interface

	private void Start()
    {
		_myList = GetComponent<UIListView>();
        for (int i = 0; i < itemCount; i++)
        {
            _myList.AddItem(new ListItemData(), _itemType);
        }
		// Scroll bars are resolved from their stored paths before being handed to the list.
		RestoreScrollBar();
		TargetList.VScrollBar = verticalScrollBar;
		TargetList.HScrollBar = horizontalScrollBar;
    }

	/// <summary>
	/// Resolves the stored paths from the scene's top-most ancestor, so each path must match what
	/// GetPathOf wrote; an empty path leaves that bar null.
	/// </summary>
	private void RestoreScrollBar(){
		Transform root=transform;
		while(root.parent!=null){
			root=root.parent;
		}

		horizontalScrollBar=null;
		verticalScrollBar=null;

		if(!string.IsNullOrEmpty(_vscrollPath)){
			verticalScrollBar=root.Find(_vscrollPath).GetComponent<UIScrollBar>();
		}
		if(!string.IsNullOrEmpty(_hscrollPath)){
			horizontalScrollBar=root.Find(_hscrollPath).GetComponent<UIScrollBar>();
		}
	}

	/// <summary>
	/// Builds a slash-separated path from the object up to, but not including, its top-most
	/// ancestor. Example: Root/Panel/VBar gives "Panel/VBar", which Root.Find resolves; an object
	/// with no parent gives just its own name.
	/// </summary>
	private string GetPathOf(GameObject obj){
		string ret=obj.name;
		Transform root=obj.transform.parent;
		while(root!=null && root.parent!=null){
			ret=root.name+"/"+ret;
			root=root.parent;
		}
		return ret;
	}

	/// <summary>
	/// Runs in edit mode too, because of ExecuteInEditMode, and each frame rewrites the stored
	/// paths from the assigned bars; a cleared bar empties its path.
	/// </summary>
	void Update(){
		if(verticalScrollBar != null){
			_vscrollPath=GetPathOf(verticalScrollBar.gameObject);
		}else{
			_vscrollPath= System.String.Empty;
		}
		if(horizontalScrollBar != null){
			_hscrollPath=GetPathOf(horizontalScrollBar.gameObject);
		}else{
			_hscrollPath= System.String.Empty;
		}
	}

    private void Awake()
    {
        itemCount = 0;
    }

	/// <summary>
	/// For each assigned bar, finds its Background and Foreground children, stores their sprites on
	/// the bar and shows them.
	/// </summary>
	public void StartOnce()
	{
		if (this.verticalScrollBar != null)
		{
			this.verticalScrollBar.background = this.verticalScrollBar.transform.Find("Background").GetComponent<UISprite>();
			this.verticalScrollBar.foreground = this.verticalScrollBar.transform.Find("Foreground").GetComponent<UISprite>();
			this.verticalScrollBar.background.gameObject.SetActive(true);
			this.verticalScrollBar.foreground.gameObject.SetActive(true);
		}
		if (this.horizontalScrollBar != null)
		{
			this.horizontalScrollBar.background = this.horizontalScrollBar.transform.Find("Background").GetComponent<UISprite>();
			this.horizontalScrollBar.foreground = this.horizontalScrollBar.transform.Find("Foreground").GetComponent<UISprite>();
			this.horizontalScrollBar.background.gameObject.SetActive(true);
			this.horizontalScrollBar.foreground.gameObject.SetActive(true);
		}
	}
    /// <summary>
    /// Gives up control of the list.
    /// </summary>
    /// <returns>Whether the list has gave up control.</returns>
    public bool GiveupControl()
    {
        // Acts only while controlled, so a repeated call returns true without notifying the list
        // again.
        if (this._controlled){
			this._controlled = false;
            this.TargetList.EnableSpring(true);
            _touchID = InvalidTouchID;
            return this.TargetList.OnControlOver();
        }
        return true;
    }

    private UIListView TargetList
    {
        get
        {
            if (this._targetList == null)
            {
                this._targetList = this.GetComponent<UIListView>();
            }
            return this._targetList;
        }
    }

	/// <summary>
	/// True when the list overflows the clip rect on an axis whose scale is non-zero. Here x counts
	/// from the left edge with clipRect.z as width, and y from the top with clipRect.w as height,
	/// going negative downward.
	/// </summary>
	private bool shouldMove
	{
		get
		{
			Vector4 clipRect = this.TargetList.GetClipRect();
			Vector3 size = this.TargetList.Size;
			Vector2 position = this.TargetList.Position;
			if (!Mathf.Approximately(this.scale.x, 0f))
			{
				if (position.x < 0f)
				{
					return true;
				}
				if ((position.x + size.x) > clipRect.z)
				{
					return true;
				}
			}
			if (!Mathf.Approximately(this.scale.y, 0f))
			{
				if ((position.y - size.y) < -clipRect.w)
				{
					return true;
				}
				if (position.y > 0f)
				{
					return true;
				}
			}
			return false;
		}
	}

	private Transform cachedTransform
	{
		get
		{
			if (this.__cachedTrans == null)
			{
				this.__cachedTrans = base.transform;
			}
			return this.__cachedTrans;
		}
	}

	/// <summary>
	/// Picks a target inside the clip rect for each axis and springs there at strength 10. Example:
	/// a width of 500 in a clip of 300 gives a minimum x of -200, so x -250 springs to -200 when
	/// sprintToClipPanelOnRight is set; a list narrower than its clip gets 0. The flags passed to
	/// SpringTo mark axes whose target equals the current position.
	/// </summary>
	public void SpringListBack()
	{
		float x = this.TargetList.Position.x;
		float y = this.TargetList.Position.y;
		Vector4 clipRect = this.TargetList.GetClipRect();
		float num3 = -(this.TargetList.Size.x - clipRect.z);
		if (num3 > 0f)
		{
			num3 = 0f;
		}
		if ((this.TargetList.Position.x < num3) && this.sprintToClipPanelOnRight)
		{
			x = num3;
		}
		else if ((this.TargetList.Position.x > 0f) && this.sprintToClipPanelOnLeft)
		{
			x = 0f;
		}
		float num4 = this.TargetList.Size.y - clipRect.w;
		if (num4 < 0f)
		{
			num4 = 0f;
		}
		if ((this.TargetList.Position.y > num4) && this.sprintToClipPanelOnBottom)
		{
			y = num4;
		}
		else if ((this.TargetList.Position.y < 0f) && this.sprintToClipPanelOnTop)
		{
			y = 0f;
		}
		bool isMoveLessInX = false;
		bool isMoveLessInY = false;
		if (x == this.TargetList.Position.x)
		{
			isMoveLessInX = true;
		}
		if (y == this.TargetList.Position.y)
		{
			isMoveLessInY = true;
		}
		this.TargetList.SpringTo(x, y, 10f, isMoveLessInX, isMoveLessInY);
	}

	private void _OnPress(bool pressed)
	{
		if (pressed)
		{
			// Taking control stops the list's own spring so it cannot pull against the finger, and
			// the plane is anchored at the hit point for later drags.
			this._controlled = true;
			this.TargetList.EndSpring(false);
			this.TargetList.EnableSpring(false);
			this._momentum = new Vector2(0f, 0f);
			this._lastPos = UICamera.lastHit.point;
			this._plane = new Plane(this.cachedTransform.rotation * Vector3.back, this._lastPos);
            this.TargetList.OnControlStart();
		}
		else
		{
			// On release the list springs back first. Control is kept while momentum exceeds
			// autoListMoveThreshold, so ApplyMementum can glide; otherwise it is given up here.
			if (this.onDragFinished != null)
			{
				this.onDragFinished();
			}
			_touchID = InvalidTouchID;
			if (this._controlled)
			{
				this.SpringListBack();
			}
			if (this._momentum.magnitude <= this.autoListMoveThreshold)
			{
				if (this.GiveupControl())
				{
					this._momentum.Set(0f, 0f); 
				}
			}
		}
	}

	public void OnPress(bool pressed)
	{
        // A second touch is ignored while another owns the list; the owner's release resets
        // _touchID in _OnPress.
        if (this._touchID != InvalidTouchID && this._touchID != UICamera.currentTouchID)
		{
			return;
		}
        this._touchID = UICamera.currentTouchID;
		this._isPressing = pressed;
		this.lastControl = Time.time;
		this._OnPress(pressed);
	}

	public void OnDrag(Vector2 offt)
	{
		if (UIList.EnableDrag && (UICamera.currentTouchID == this._touchID)){
			this.lastControl = Time.time;
			Vector3 touchPos = GetTouchPos();
			Ray ray = UICamera.currentCamera.ScreenPointToRay(touchPos);
			float distance = 0f;
			this._plane.Raycast(ray, out distance);
			Vector3 point = ray.GetPoint(distance);
			Vector3 delta = new Vector3(0f, 0f, 0f);
			delta.x = point.x - this._lastPos.x;
			delta.y = point.y - this._lastPos.y;
			delta.z = point.z - this._lastPos.z;
			if (!Mathf.Approximately(delta.x, 0f) || !Mathf.Approximately(delta.y, 0f))
			{
				// Scales the step along the list's local axes, then returns it to world space.
				delta = cachedTransform.InverseTransformDirection(delta);
				delta.Scale(scale);
				delta = cachedTransform.TransformDirection(delta);
			}
			this._lastPos = point;
			// Subtracting the local image of the world origin turns the point transform into a
			// direction transform that keeps the transform's scale, giving the step in list-local
			// units.
			delta = cachedTransform.InverseTransformPoint(delta);
			Vector3 localZero = cachedTransform.InverseTransformPoint(Vector3.zero);
			this.Drag(delta.x - localZero.x, delta.y - localZero.y);
		}
	}

	private Vector3 GetTouchPos()
	{
        if (this._touchID != InvalidTouchID)
		{
			return UICamera.lastTouchPosition;
		}
		return new Vector3(0f, 0f, 0f);
	}

	private void SendDragEnd()
	{
		if (this.OnDragOver != null)
		{
			this.OnDragOver();
		}
	}

	/// <summary>
	/// Clamps a step so x stays within [clipRect.z - size.x, 0] and y within [0, size.y -
	/// clipRect.w], but never reverses or enlarges the requested step. Example: at y -20, a step of
	/// 5 clamps to 20, which is larger, so 5 is kept; a step of -5 clamps to 20 with the opposite
	/// sign, so it becomes 0.
	/// </summary>
	private void CutToEdge(ref float dx, ref float dy)
	{
		Vector4 clipRect = this.TargetList.GetClipRect();
		Vector3 size = this.TargetList.Size;
		Vector3 position = this.TargetList.Position;
		float num = dx;
		float num2 = dy;
		if ((position.y + dy) > (size.y - clipRect.w))
		{
			dy = (size.y - clipRect.w) - position.y;
		}
		if ((position.y + dy) < 0f)
		{
			dy = 0f - position.y;
		}
		if ((position.x + dx) < (clipRect.z - size.x))
		{
			dx = (clipRect.z - size.x) - position.x;
		}
		if ((position.x + dx) > 0f)
		{
			dx = 0f - position.x;
		}
		if ((num2 * dy) < 0f)
		{
			dy = 0f;
		}
		else if (Mathf.Abs(num2) < Mathf.Abs(dy))
		{
			dy = num2;
		}
		if ((num * dx) < 0f)
		{
			dx = 0f;
		}
		else if (Mathf.Abs(num) < Mathf.Abs(dx))
		{
			dx = num;
		}
	}

	private void Drag(float dx, float dy)
	{
        if (this.TargetList != null){
			Vector4 clipRect = this.TargetList.GetClipRect();
			Vector3 size = this.TargetList.Size;
			Vector3 position = this.TargetList.Position;
			// Past an edge and pulling further out, the step is cut by that edge's drag scale (0.5
			// halves it), giving rubber-band resistance.
			if ((position.x > 0f) && (dx > 0f))
			{
				dx *= this.leftDragScale;
			}
			else if (((position.x + size.x) < clipRect.z) && (dx < 0f))
			{
				dx *= this.rightDragScale;
			}
			if ((position.y < 0f) && (dy < 0f))
			{
				dy *= this.topDragScale;
			}
			else if (((position.y - size.y) > -clipRect.w) && (dy > 0f))
			{
				dy *= this.bottomDragScale;
			}
			Vector2 mdelta = new Vector2(dx, dy);
			mdelta.x *= this.scale.x;
			mdelta.y *= this.scale.y;
		// Momentum gains mdelta times momentumAmount/100, blended by 0.67, before clipping, so a
		// clipped step still builds momentum. Example: an mdelta.y of 10 with momentumAmount 35
		// adds about 2.35.
		this._momentum = Vector2.Lerp(this._momentum, this._momentum + new Vector2(mdelta.x * (0.01f * this.momentumAmount), mdelta.y * (0.01f * this.momentumAmount)), 0.67f);
		if (this.restrictWithinPanel)
		{
			this.CutToEdge(ref mdelta.x, ref mdelta.y);
		}
        this.TargetList.Move(mdelta.x, mdelta.y);
		}
	}

	/// <summary>
	/// Timeout release covers a touch whose release never arrives, so the list does not stay held;
	/// a touch still down (a finger held still) keeps the list, its drags and its own release.
	/// </summary>
	private void LateUpdate()
	{
		// Momentum runs every frame before the timeout test.
		this.ApplyMementum(Time.deltaTime);
        if (Time.time - this.lastControl > lostControlTime){
            // Only a touch no longer down: negative ids are the mouse buttons (-1 the left), others
            // finger ids.
            if (this._controlled && (_touchID != InvalidTouchID) && !(_touchID < 0
                ? Input.GetMouseButton(-1 - _touchID) : System.Array.Exists(Input.touches, t => t.fingerId == _touchID))){
                // Releasing through _OnPress runs the same spring-back and momentum check as a
                // real release.
                this._OnPress(false);
			}
		}
	}

	/// <summary>
	/// After release, each frame damps momentum with SpringDampen at strength 9 and moves the list
	/// by the returned step. Refreshing lastControl keeps the LateUpdate timeout from firing during
	/// a glide. At magnitude 1 or below, momentum is zeroed and control is given up.
	/// </summary>
	private void ApplyMementum(float delta)
	{
		if (!this._isPressing && _controlled)
		{
			if ((this._momentum.magnitude > 1f))
			{
				lastControl = Time.time;
				Vector3 m=new Vector3(_momentum.x, _momentum.y, 0f);
				Vector3 mdelta = BoundsUtility.SpringDampen(ref m, 9f, delta);
				this._momentum.x = m.x;
				this._momentum.y = m.y;
				if (this.restrictMomentum)
				{
					this.CutToEdge(ref mdelta.x, ref mdelta.y);
				}
                this.TargetList.Move(mdelta.x, mdelta.y);
				if (this._momentum.magnitude <= this.autoListMoveThreshold && this._controlled)
				{
					this.GiveupControl();
				}
			}
			else
			{
				this._momentum = Vector3.zero;
                if (this._controlled)
				{
					this.GiveupControl();
				}
			}
		}
		else
		{
			// While pressed, or when not controlled, momentum still decays but the list does not
			// move, so a finger held still bleeds it off before release.
			Vector3 mom=new Vector3(_momentum.x, _momentum.y, 0f);
			BoundsUtility.SpringDampen(ref mom, 9f, Time.deltaTime);
			this._momentum.x = mom.x;
			this._momentum.y = mom.y;
		}
    }
    #endregion
}
