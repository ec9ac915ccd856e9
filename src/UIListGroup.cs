/*
 * Pages through content by dragging two UIListView copies side by side: the first child list and a
 * clone made at runtime, one current and one behind. Move shifts the current list by the drag,
 * parks the back list next to it on the revealed side, and asks onLoadNewList to fill it for the
 * neighbouring index. Once the current list is dragged far enough, the two swap roles and Flip
 * reports the new index through onFlip. Press and Drag arrive from UIListDragDispacher; on
 * release, Update springs the current list back to 0 through Move.
 */
using System;
using UnityEngine;
using DanceGame;

public class UIListGroup : MonoBehaviour
{
    /// <summary>
    /// Fills backList for the given index; returning false marks that page as absent, so no flip
    /// happens toward it.
    /// </summary>
    public delegate bool LoadListHandler(int index, UIListView backList);

    public int defaultItemNumber;
    public string defaultItemType=string.Empty;

	public enum FlipStatus
	{
		Forward,
		Backward,
		Idle,
	}
	/// <summary>
	/// Which neighbour the back list holds: Forward for index + 1, Backward for index - 1, and Idle
	/// when nothing is loaded or the handler refused.
	/// </summary>
	private FlipStatus _backListStatus=FlipStatus.Idle;
	public enum FlipStyle
	{
		Horizontal,
		Vertical,
	}

	/// <summary>
	/// Fraction of the clip size the current list must be pulled right, or down, before a flip. The
	/// other direction tests 0.7 of the clip against the far edge, which is the same 30 percent
	/// when the list is as wide as the clip.
	/// </summary>
	private const float threshold = .3f;

	/// <summary>
	/// Spring strength Update uses to pull the current list back to 0.
	/// </summary>
	public float strength = 10.0f;
	
	private int _currentListIndex;
	private UIListView _cloneList;
	private UIListView _list;
	/// <summary>
	/// Selects which of _list and _cloneList is current; each flip toggles it.
	/// </summary>
	private bool _useClone = false;
	/// <summary>
	/// Set by Press so the next Drag decides whether this gesture moves the group.
	/// </summary>
	private bool _justPressed;
	private bool _noDrag;
	private bool _autoFlipping;
	/// <summary>
	/// Clip range read once from the UIPanel; z and w serve as width and height.
	/// </summary>
	private Vector4 _clipRect= Vector4.zero;
	private Vector2 _dragAmount= Vector2.zero;
	public LoadListHandler onFlip;
	public LoadListHandler onLoadNewList;
    /// <summary>
    /// Adds defaultItemNumber empty items and always reports success.
    /// </summary>
    public bool DefaultOnLoadNewList(int index, UIListView backList)
    {
        for (int i = 0; i < defaultItemNumber; i++)
        {
            backList.AddItem(new ListItemData(), defaultItemType);
        }
        return true;
    }

	public FlipStyle style = FlipStyle.Horizontal;

	public UIListView GetCurrentList()
	{
		InitList();
		if (_useClone)
		{
			return _cloneList;
		}
		return _list;
	}
	public UIListView GetBackList()
	{
		InitList();
		if (_useClone)
		{
			return _list;
		}
		return _cloneList;
	}

	/// <summary>
	/// Runs once. It takes the first child with a UIListView, clones it under this object with the
	/// same local transform, and turns off spring-back on both lists' UIList so the group alone
	/// positions them.
	/// </summary>
	private void InitList()
	{
		if (_list == null)
		{
			foreach (Transform child in transform)
			{
				if (_list == null)
					_list = child.GetComponent<UIListView>();
			}
			var clone=UnityEngine.Object.Instantiate(_list.gameObject);
			_cloneList = clone.GetComponent<UIListView>();

			_clipRect = this.GetComponent<UIPanel>().clipRange;
			clone.transform.parent = this.transform;
			clone.transform.localScale = _list.transform.localScale;
			clone.transform.localPosition = _list.transform.localPosition;
			clone.transform.localRotation = _list.transform.localRotation;
            _list.GetComponent<UIList>().sprintToClipPanelOnBottom = false;
            _list.GetComponent<UIList>().sprintToClipPanelOnLeft = false;
            _list.GetComponent<UIList>().sprintToClipPanelOnRight = false;
            _list.GetComponent<UIList>().sprintToClipPanelOnTop = false;
            _cloneList.GetComponent<UIList>().sprintToClipPanelOnBottom = false;
            _cloneList.GetComponent<UIList>().sprintToClipPanelOnLeft = false;
            _cloneList.GetComponent<UIList>().sprintToClipPanelOnRight = false;
            _cloneList.GetComponent<UIList>().sprintToClipPanelOnTop = false;
		}
	}
	void Start()
	{
		InitList();
		// Fills the current list for index 0, then Move(0, 0) lays out the back list.
		ReloadCurrent();
		this.Move(0f, 0f);
	}

	public void Move(float dx, float dy)
	{
		UIListView backList = GetBackList();
		UIListView currentList = GetCurrentList();

		Vector2 newBackPos = new Vector2(backList.Position.x, backList.Position.y);
		Vector2 newCurrentPos = new Vector2(currentList.Position.x, currentList.Position.y);

        // A page spans at least the clip size, so a short list still occupies a full page.
        float viewWidth = Mathf.Max(backList.Size.x, _clipRect.z);
        float viewHeight = Mathf.Max(backList.Size.y, _clipRect.w);
        float viewWidthCurrent = Mathf.Max(currentList.Size.x, _clipRect.z);
        float viewHeightCurrent = Mathf.Max(currentList.Size.y, _clipRect.w);

		switch (style)
		{
			case FlipStyle.Horizontal:
				newCurrentPos.x += dx;

                // Example with a 300-wide clip and list: current at -50 has its right edge at 250,
                // so the back list is parked at 250 and the next page is loaded.
                if (newCurrentPos.x + viewWidthCurrent < _clipRect.z)
				{
                    newBackPos.x = newCurrentPos.x + viewWidthCurrent;
					LoadNewList(true);
				}
				else if(newCurrentPos.x > 0)
				{
                    newBackPos.x = newCurrentPos.x - viewWidth;
					LoadNewList(false);
				}
                else
                {
                    // With no edge revealed, the back list waits one page to the right.
                    newBackPos.x = viewWidthCurrent;
                }
				break;
			case FlipStyle.Vertical:
				newCurrentPos.y += dy;

                if (newCurrentPos.y - viewHeightCurrent > -_clipRect.w)
				{
                    newBackPos.y = newCurrentPos.y - viewHeightCurrent;
					LoadNewList(true);
				}
				else if(newCurrentPos.y < 0)
				{
                    newBackPos.y = newCurrentPos.y + viewHeight;
					LoadNewList(false);
				}
                else
                {
                    newBackPos.y = -viewHeightCurrent;
                }
				break;
		}

        currentList.Move(newCurrentPos.x-currentList.Position.x,newCurrentPos.y-currentList.Position.y);
		backList.Move(newBackPos.x-backList.Position.x, newBackPos.y-backList.Position.y);
		if (_backListStatus != FlipStatus.Idle)
		{
			switch (style)
			{
				case FlipStyle.Horizontal:
					if (dx < 0)
					{
                        // Dragging left flips once the right edge is inside 0.7 of the clip; with
                        // width 300, that is when x drops below -90.
                        if (currentList.Position.x + viewWidthCurrent < 0.7f * _clipRect.z)
						{
							// The back list becomes current. Its status reverses because the page
							// just left now lies on the opposite side, already loaded.
							_useClone = !_useClone;
							Flip(_backListStatus == FlipStatus.Forward);
							_backListStatus = (_backListStatus==FlipStatus.Backward)?FlipStatus.Forward:FlipStatus.Backward;
							Debug.Log("Switch!");
						}
					}
					else if (dx > 0)
					{
                        if (currentList.Position.x > threshold * _clipRect.z)
						{
							_useClone = !_useClone;
							Flip(_backListStatus == FlipStatus.Forward);
							_backListStatus = (_backListStatus==FlipStatus.Backward)?FlipStatus.Forward:FlipStatus.Backward;
							Debug.Log("Switch!");
						}
					}
					break;
				case FlipStyle.Vertical:
					if (dy > 0)
					{
                        if (currentList.Position.y - viewHeightCurrent > -0.7f * _clipRect.w)
						{
							_useClone = !_useClone;
							Flip(_backListStatus == FlipStatus.Forward);
							_backListStatus = (_backListStatus==FlipStatus.Backward)?FlipStatus.Forward:FlipStatus.Backward;
							Debug.Log("Switch!");
						}
					}
					else if (dy < 0)
					{
                        if (currentList.Position.y < -threshold * _clipRect.w)
						{
							_useClone = !_useClone;
							Flip(_backListStatus == FlipStatus.Forward);
							_backListStatus = (_backListStatus==FlipStatus.Backward)?FlipStatus.Forward:FlipStatus.Backward;
							Debug.Log("Switch!");
						}
					}
					break;
			}
		}
	}

	private void Flip(bool forward)
	{
		if (forward)
		{
			this._currentListIndex++;
		}
		else
		{
			this._currentListIndex--;
		}
		if(this.onFlip!=null)
		{
			this.onFlip(this._currentListIndex, null);
		}
	}

	public void ReloadCurrent()
	{
		var current=GetCurrentList();
        current.RemoveAll();
        if (onLoadNewList == null)
        {
            onLoadNewList = DefaultOnLoadNewList;
        }
		if(onLoadNewList!=null)
		{
			onLoadNewList(this._currentListIndex,current);
		}
	}
	private void LoadNewList(bool forward)
	{
		// Skips the reload when the back list already holds that neighbour, so repeated Move calls
		// do not refill it every frame.
		if (forward && _backListStatus == FlipStatus.Forward)
			return;
		if (!forward && _backListStatus == FlipStatus.Backward)
			return;
		
        if (onLoadNewList == null)
        {
            onLoadNewList = DefaultOnLoadNewList;
        }
		if(onLoadNewList!=null)
		{
            GetBackList().RemoveAll();
			if(!onLoadNewList(forward?_currentListIndex + 1:_currentListIndex - 1, GetBackList()))
			{
				_backListStatus = FlipStatus.Idle;
			}
			else
            {
                _backListStatus=forward ? FlipStatus.Forward:FlipStatus.Backward; 
            }
		}
		else
        {
            _backListStatus=forward ? FlipStatus.Forward:FlipStatus.Backward; 
        }
	}

	void Update()
	{
		if (_autoFlipping)
		{
			float deltaTime = Time.deltaTime;
			UIListView current = GetCurrentList();
			Vector2 pos = current.Position;
			switch (style)
			{
				case FlipStyle.Horizontal:
					// Springs only the flip axis toward 0 and snaps to exactly 0 within 0.001,
					// ending the spring; going through Move keeps the back list beside it.
					pos = BoundsUtility.SpringLerp(current.Position, new Vector2(0, pos.y), strength, deltaTime);
					
					if (Mathf.Abs(pos.x) < 0.001f)
					{
						pos.x = 0;
						_autoFlipping = false;
					}
					break;
				case FlipStyle.Vertical:
					pos = BoundsUtility.SpringLerp(current.Position, new Vector2(pos.x, 0), strength, deltaTime);
					
					if (Mathf.Abs(pos.y) < 0.001f)
					{
						pos.y = 0;
						_autoFlipping = false;
					}
					break;
			}
			Move(pos.x - current.Position.x, pos.y - current.Position.y);
		}
	}

	public void FlipBack()
	{
		_autoFlipping = true;
	}

	public void Press(bool b)
	{
		if (b)
		{
			// Pressing stops any spring-back in progress; release starts it again through
			// FlipBack.
			_autoFlipping = false;
			_dragAmount.Set(0f, 0f);
            _justPressed = true;
		}
		else
		{
            _justPressed = false;
			FlipBack();
		}
	}
	public void Drag(float dx, float dy)
	{
        if (this._justPressed)
		{
			// The first drag after a press locks the gesture: the group follows only if the step's
			// main direction matches style. For example, a Horizontal group ignores a first step
			// of (3, 5) and the rest of that gesture.
			if ((((style == FlipStyle.Horizontal) && (Mathf.Abs(dx) > Mathf.Abs(dy))) || ((style == FlipStyle.Vertical) && (Mathf.Abs(dy) > Mathf.Abs(dx)))))
			{
				this._noDrag = false;
			}
			else
			{
				this._noDrag = true;
			}
		}
		if (!this._noDrag)
		{
			Move(dx, dy);
		}
		this._justPressed = false;
	}
    public void SetPrefabType<T>(string type) where T : UIListItemBase
    {
        // Applies to both lists, so either can become current with the same item type.
        InitList();
        _list.SetPrefabType<T>(type);
        _cloneList.SetPrefabType<T>(type);
    }
}
