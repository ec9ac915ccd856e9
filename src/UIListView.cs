/*
 * Scrollable, virtualized list of ListItemProxy entries inside an NGUI clip panel, with subclasses
 * supplying the layout through ArrangeItems. Adding or removing items marks the view dirty, and
 * the next Update rearranges them, recomputes the content size, may resize the clip range and
 * syncs the scroll bars. Only visible items overlapping an enlarged clip rect get a UI object.
 * These come from per-prefab pools of clones of the child ListItemPrefab templates and go back to
 * the pool when they leave view. Scrolling goes through Move, which shifts the list position and
 * each item, rechecks item UI and updates the bars. Springs drive Move each frame toward a
 * position or an item, and autoSelect uses the drag direction to pick the item nearest
 * selectPoint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DanceGame;
using UnityEngine;

/// <summary>
/// Coordinates used throughout: Position.x is zero at the left edge and goes negative as content
/// scrolls left. Position.y is zero at the top and grows as content scrolls up. Item positions are
/// top-left corners, with y decreasing downward.
/// </summary>
public abstract class UIListView : MonoBehaviour, IEnumerable<ListItemProxy>
{
	/// <summary>
	/// Direction of the accumulated drag on one axis; a dead zone of 0.1 around zero counts as
	/// Neutral.
	/// </summary>
	private enum MoveState
	{
		Positive = 0,
		Negative = 1,
		Neutral = 2
	}

	public enum SpringType
	{
		Position2 = 0,
		Item = 1
	}

	public delegate void SpringFinishedHandler();

	public delegate void ControlOverHandler(UIListView listView);

	public delegate void MoveHandler(UIListView listView, float x, float y, object param);

	public delegate void HighlightHandler(UIListView listView, ListItemProxy proxy, object param);

	/// <summary>
	/// Fraction of the clip width and height, measured from the left and top, where the selected
	/// item's centre is aimed; the default 0.5 is the centre.
	/// </summary>
	public float selectPoint;

	/// <summary>
	/// Largest distance, in list units, an item's centre may lie from the select point on a Neutral
	/// axis, or ahead of it on a moving axis, and still be chosen by RefreshSelectItem.
	/// </summary>
	public float selectThreshold;

	public bool autoSelect;

	/// <summary>
	/// Multiplier on the summed distance to the selected item, passed by SpringToSelectedItem as
	/// the spring strength.
	/// </summary>
	public float selectSpringStrength;

	public Action<UIListView> onSelectItemChange;

	/// <summary>
	/// Frames left before _CoSetSelectItemDelay springs again. Zero means no such coroutine is
	/// pending; while one is pending, a new request only resets this count.
	/// </summary>
	private int _selectCoroutineWaitFrame;

	/// <summary>
	/// RefreshSelectItem and DeleteHighLight write this field directly, so only assignments through
	/// CurrentSelectedItem raise onSelectItemChange.
	/// </summary>
	protected ListItemProxy _currentSelectItem;

	/// <summary>
	/// Sum of the deltas passed to the two-argument Move since OnControlStart reset it. Its sign on
	/// each axis gives the drag direction for auto-selection.
	/// </summary>
	private Vector2 lastMove;

	/// <summary>
	/// Bounds for the clip size on axes that are not fixed; a negative component means no bound on
	/// that axis.
	/// </summary>
	public Vector2 maxSize;

	public Vector2 minSize;

	/// <summary>
	/// When false, OnChangeSize_AutoSize resizes the clip range on that axis to the content size.
	/// </summary>
	public bool fixWidth;

	public bool fixHeight;

	private object _controller;

	/// <summary>
	/// UI component type attached to each prefab template, keyed by the template's GameObject name;
	/// filled by _AddPrefab and changed by SetPrefabType.
	/// </summary>
	private Dictionary<string, Type> _itemType;

	/// <summary>
	/// Per-type counter appended to clone names; starts at 1 and grows by one per clone.
	/// </summary>
	private Dictionary<string, int> _poolSize;

	private Dictionary<string, GameObject> _prefabs;

	/// <summary>
	/// Inactive pooled UI clones per prefab name, taken by GenerateItemUI and refilled by
	/// DestroyItemUI(UIListItemBase).
	/// </summary>
	private Dictionary<string, Stack<GameObject>> _itemPool;

	/// <summary>
	/// Set while RefreshScrollValue writes scrollValue, so the bar's onChange callback does not
	/// feed a Move back into the list.
	/// </summary>
	private bool _hscrollBanned;

	private bool _vscrollBanned;

	private UIObjectTriggerDisplayer _hscrollTrigger;

	private UIObjectTriggerDisplayer _vscrollTrigger;

	private UIScrollBar _vscrollBar;

	private UIScrollBar _hscrollBar;

	/// <summary>
	/// For Position2 springs this is the destination list position. For Item springs it holds the x
	/// and y fractions of free clip space at which the item is placed.
	/// </summary>
	private Vector2 _target = Vector2.zero;

	private ListItemProxy _itemTarget;

	/// <summary>
	/// Speed handed to BoundsUtility.SpringLerp; only the position overload of SpringTo sets it.
	/// </summary>
	private float _strength = 10f;

	public SpringFinishedHandler onSpringFinished;

	/// <summary>
	/// Enables CheckSpringListBack, which springs an over-scrolled list back inside its edges.
	/// </summary>
	public bool sprintToClipPanel = true;

	/// <summary>
	/// Value that NextItemSpringAtEdge returns to after each item spring finishes or is skipped.
	/// </summary>
	public bool defaultItemSpringAtEdge;

	private SpringType _springType;

	/// <summary>
	/// Distance at which a spring snaps to its target and ends.
	/// </summary>
	private float _threshold = 0.1f;

	private bool _springing;

	/// <summary>
	/// Set by EnableSpring(false). It pauses SpringUpdate without clearing _springing, so the
	/// spring resumes once enabled again.
	/// </summary>
	private bool _springDisabled;

	/// <summary>
	/// Axes the current spring leaves unchanged.
	/// </summary>
	private bool _fixX;

	private bool _fixY;

	/// <summary>
	/// Found lazily by UIPanel.Find on first use of the clip accessors.
	/// </summary>
	private UIPanel _clipPanel;

	private Transform _clipPanelTrans;

	private Vector2 _listPos = new Vector2(0f, 0f);

	private Vector3 _listSize = new Vector3(0f, 0f, 0f);

	private bool _dirty;

	/// <summary>
	/// Requests a full create-or-destroy pass over every item UI in the next Update; set by
	/// DoArrangeItems.
	/// </summary>
	private bool _shouldCheckAllUI;

	/// <summary>
	/// The Size getter recomputes only while this is set; DoArrangeItems sets it after each layout.
	/// </summary>
	private bool _sizeChanged = true;

	/// <summary>
	/// Proxies in list order. Each proxy's item index equals its position here, kept in step by
	/// AddItem and RemoveAtOnce.
	/// </summary>
	protected List<ListItemProxy> _allItem;

	/// <summary>
	/// Proxies queued by AddDirtyItem for an incremental UI check in Update.
	/// </summary>
	private List<ListItemProxy> _dirtyItem;

	/// <summary>
	/// Kept equal to _allItem.Count by AddItem and RemoveAtOnce; bounds checks use it.
	/// </summary>
	private int _actualItemCount;

	private string _defaultItemType = string.Empty;

	/// <summary>
	/// A fresh instance of this type is created for each added item, through its public
	/// parameterless constructor.
	/// </summary>
	private Type _mediatorType = typeof(ItemMediator);

	public MoveHandler onMove;

	public HighlightHandler onHighlight;

	public ControlOverHandler onCtrlOver;

	/// <summary>
	/// Subclass layout that positions each proxy in list space. DoArrangeItems calls it, then
	/// recomputes content size, clip size, scroll bars and item UIs.
	/// </summary>
	protected abstract void ArrangeItems(List<ListItemProxy> itemLists);

	/// <summary>
	/// Negative max and min sizes leave auto-sizing unbounded. Both axes start fixed, so the clip
	/// range is not resized until fixWidth or fixHeight is cleared.
	/// </summary>
	protected UIListView()
	{
		maxSize = new Vector2(-1f, -1f);
		minSize = new Vector2(-1f, -1f);
		fixWidth = true;
		fixHeight = true;
		_itemType = new Dictionary<string, Type>();
		_poolSize = new Dictionary<string, int>();
		_prefabs = new Dictionary<string, GameObject>();
		_itemPool = new Dictionary<string, Stack<GameObject>>();
		_allItem = new List<ListItemProxy>();
		_dirtyItem = new List<ListItemProxy>();
		selectPoint = 0.5f;
		selectThreshold = 50f;
		selectSpringStrength = 2f;
		lastMove = Vector2.zero;
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return _allItem.GetEnumerator();
	}

	IEnumerator<ListItemProxy> IEnumerable<ListItemProxy>.GetEnumerator()
	{
		return _allItem.GetEnumerator();
	}

	/// <summary>
	/// Offset from the select point to the item's centre in list space, positive x to the right and
	/// positive y upward. The select point lies at -Position.x + selectPoint*clipWidth across and
	/// -Position.y - selectPoint*clipHeight down. Example: Position.x -100, clip width 400 and
	/// selectPoint 0.5 give 300; an item at x 250 with width 100 has its centre at 300, so delta.x
	/// is 0.
	/// </summary>
	public Vector2 GetSelectDelta(ListItemProxy proxy, float clipWidth, float clipHeight)
	{
		Vector3 position = Position;
		return new Vector2(proxy.GetScaledItemSize().x / 2f + proxy.GetListPosition().x - (0f - position.x + selectPoint * clipWidth), proxy.GetListPosition().y - proxy.GetScaledItemSize().y / 2f - (0f - position.y - selectPoint * clipHeight));
	}

	/// <summary>
	/// Classifies the accumulated drag with a 0.1 dead zone and picks a selection from it; returns
	/// true in every case.
	/// </summary>
	protected bool RefreshSelectItem()
	{
		MoveState xstate = MoveState.Neutral;
		MoveState ystate = MoveState.Neutral;
		if (lastMove.x < -0.1f)
		{
			xstate = MoveState.Negative;
		}
		else if (lastMove.x > 0.1f)
		{
			xstate = MoveState.Positive;
		}
		if (lastMove.y < -0.1f)
		{
			ystate = MoveState.Negative;
		}
		else if (lastMove.y > 0.1f)
		{
			ystate = MoveState.Positive;
		}
		RefreshSelectItem(xstate, ystate);
		return true;
	}

	/// <summary>
	/// With no current selection, any item fits. Otherwise the candidate's centre is compared with
	/// the current one. A Negative x drag accepts only items to the right and a Positive one only
	/// items to the left; on y, Negative accepts only items above and Positive only items below.
	/// </summary>
	private bool SelectFitsMoveState(MoveState xstate, MoveState ystate, ListItemProxy proxy)
	{
		if (_currentSelectItem == null)
		{
			return true;
		}
		Vector3 vector = _currentSelectItem.GetListPosition();
		Vector3 vector2 = proxy.GetListPosition();
		Vector3 vector3 = proxy.GetScaledItemSize() / 2f;
		Vector3 vector4 = _currentSelectItem.GetScaledItemSize() / 2f;
		float num = vector2.x + vector3.x - (vector.x + vector4.x);
		float num2 = vector2.y - vector3.y - (vector.y - vector4.y);
		if ((xstate == MoveState.Neutral || (xstate == MoveState.Negative && num > 0f) || (xstate == MoveState.Positive && num < 0f)) && (ystate == MoveState.Neutral || (ystate == MoveState.Negative && num2 > 0f) || (ystate == MoveState.Positive && num2 < 0f)))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Scans each item except the current one, skipping hidden, unselectable and wrong-direction
	/// items, and keeps the closest one that passes the threshold test. Closeness is the squared
	/// delta length when neither axis is fixed, the absolute delta on the free axis when one is,
	/// and 0 when both are, so then the first passing item wins. If nothing passes, the selection
	/// stays; either way the list then springs to the selection.
	/// </summary>
	private void RefreshSelectItem(MoveState xstate, MoveState ystate)
	{
		float num = float.MaxValue;
		ListItemProxy listViewItemData = null;
		Vector4 clipRect = GetClipRect();
		ListItemProxy currentSelectItem = _currentSelectItem;
		for (int i = 0; i < _allItem.Count; i++)
		{
			ListItemProxy listViewItemData2 = _allItem[i];
			if (listViewItemData2 == currentSelectItem || !listViewItemData2.IsVisible() || !IsItemSelectable(listViewItemData2) || !SelectFitsMoveState(xstate, ystate, listViewItemData2))
			{
				continue;
			}
			Vector2 selectDelta = GetSelectDelta(listViewItemData2, clipRect.z, clipRect.w);
			float num2 = 0f;
			if (!_selectSpringFixX && !_selectSpringFixY)
			{
				num2 = selectDelta.sqrMagnitude;
			}
			else if (!_selectSpringFixX)
			{
				num2 = Mathf.Abs(selectDelta.x);
			}
			else if (!_selectSpringFixY)
			{
				num2 = Mathf.Abs(selectDelta.y);
			}
			bool flag = false;
			// Per axis: a Negative drag rejects items whose centre is more than selectThreshold to
			// the right of or above the select point, and a Positive drag those more than
			// selectThreshold to the left or below. Neutral needs a fixed axis or a distance under
			// selectThreshold. Example with threshold 50 on a Negative x drag: delta.x 30 passes
			// and 80 fails.
			if ((xstate == MoveState.Negative && selectDelta.x < selectThreshold) || (xstate == MoveState.Positive && selectDelta.x > 0f - selectThreshold) || (xstate == MoveState.Neutral && (_selectSpringFixX || selectThreshold > Mathf.Abs(selectDelta.x))))
			{
				if ((ystate == MoveState.Negative && selectDelta.y < selectThreshold) || (ystate == MoveState.Positive && selectDelta.y > 0f - selectThreshold) || (ystate == MoveState.Neutral && (_selectSpringFixY || selectThreshold > Mathf.Abs(selectDelta.y))))
				{
					flag = true;
				}
			}
			if (flag && num2 < num)
			{
				listViewItemData = listViewItemData2;
				num = num2;
			}
		}
		if (listViewItemData != null)
		{
			_currentSelectItem = listViewItemData;
		}
		SpringToSelectedItem();
	}

	/// <summary>
	/// With nothing selected, selects the first item, or returns if the list is empty. The strength
	/// is the summed distance on the free axes times selectSpringStrength, and the item is aimed at
	/// selectPoint on both axes through the item overload of SpringTo.
	/// </summary>
	protected void SpringToSelectedItem()
	{
		if (_currentSelectItem == null)
		{
			if (Length > 0)
			{
				_currentSelectItem = _allItem[0];
			}
			else
			{
				return;
			}
		}
		Vector4 clipRect = GetClipRect();
		Vector2 selectDelta = GetSelectDelta(_currentSelectItem, clipRect.z, clipRect.w);
		float strength = 0f;
		if (!_selectSpringFixX)
		{
			strength = Mathf.Abs(selectDelta.x);
		}
		if (!_selectSpringFixY)
		{
			strength += Mathf.Abs(selectDelta.y);
		}
		SpringTo(_currentSelectItem, selectPoint, selectPoint, strength * selectSpringStrength, _selectSpringFixX, _selectSpringFixY);
	}

	/// <summary>
	/// Subclass filter for auto-selection; the base accepts every item.
	/// </summary>
	protected virtual bool IsItemSelectable(ListItemProxy proxy)
	{
		return true;
	}

	/// <summary>
	/// Selects the proxy at once, then springs to it again after framecount frames. Nothing is
	/// delayed when the object is inactive or framecount is zero or less. A call while a delay is
	/// pending replaces the remaining count instead of starting a second coroutine.
	/// </summary>
	public void SetSelectItemDelay(int framecount, ListItemProxy proxy)
	{
		CurrentSelectedItem = proxy;
		if (base.gameObject.activeInHierarchy && framecount > 0)
		{
			if (_selectCoroutineWaitFrame == 0)
			{
				_selectCoroutineWaitFrame = framecount;
				Game.StartCoroutine(_CoSetSelectItemDelay());
			}
			else
			{
				_selectCoroutineWaitFrame = framecount;
			}
		}
	}

	/// <summary>
	/// Counts _selectCoroutineWaitFrame down by one per frame. When it runs out,
	/// SpringToSelectedItem uses whatever is selected at that moment.
	/// </summary>
	private IEnumerator _CoSetSelectItemDelay()
	{
		while (_selectCoroutineWaitFrame > 0)
		{
			_selectCoroutineWaitFrame--;
			yield return null;
		}
		SpringToSelectedItem();
	}

	public ListItemProxy CurrentSelectedItem
	{
		get
		{
			return _currentSelectItem;
		}
		// The proxy must belong to this list and differ from the current one, or nothing happens.
		// The spring starts only while the object is active in the hierarchy, but the change event
		// fires either way.
		set
		{
			if (value.GetListView() == this && value != _currentSelectItem)
			{
				_currentSelectItem = value;
				if (base.gameObject.activeInHierarchy)
				{
					SpringToSelectedItem();
				}
				if (onSelectItemChange != null)
				{
					onSelectItemChange(this);
				}
			}
		}
	}

	/// <summary>
	/// Overridable axis locks for selection: a fixed axis is ignored when measuring distance and
	/// left unchanged by the selection spring.
	/// </summary>
	protected virtual bool _selectSpringFixX { get; set; }

	protected virtual bool _selectSpringFixY { get; set; }

	/// <summary>
	/// For each non-fixed axis, sets the clip size to the content size, clamped by maxSize and
	/// minSize where those are non-negative; the min check runs last, so it wins when minSize
	/// exceeds maxSize. Example: content 500 wide with maxSize.x 300 gives a clip 300 wide. The
	/// clip centre is kept, and Dirty requests another layout in the next Update.
	/// </summary>
	private void OnChangeSize_AutoSize()
	{
		Vector4 clipRect = GetClipRect();
		if (!fixWidth)
		{
			clipRect.z = Size.x;
			if (maxSize.x >= 0f && maxSize.x < Size.x)
			{
				clipRect.z = maxSize.x;
			}
			if (minSize.x >= 0f && minSize.x > Size.x)
			{
				clipRect.z = minSize.x;
			}
		}
		if (!fixHeight)
		{
			clipRect.w = Size.y;
			if (maxSize.y >= 0f && maxSize.y < Size.y)
			{
				clipRect.w = maxSize.y;
			}
			if (minSize.y >= 0f && minSize.y > Size.y)
			{
				clipRect.w = minSize.y;
			}
		}
		_clipPanel.clipRange = new Vector4(clipRect.x, clipRect.y, clipRect.z, clipRect.w);
		Dirty = true;
	}

	/// <summary>
	/// Set once: assignments after the first non-null value are ignored.
	/// </summary>
	public object Controller
	{
		get
		{
			return _controller;
		}
		set
		{
			if (_controller == null)
			{
				_controller = value;
			}
		}
	}

	/// <summary>
	/// Queues a proxy of this list for the incremental UI check in the next Update; duplicates and
	/// proxies of other lists are ignored.
	/// </summary>
	public void AddDirtyItem(ListItemProxy proxy)
	{
		if (!_dirtyItem.Contains(proxy) && _allItem.Contains(proxy))
		{
			_dirtyItem.Add(proxy);
		}
	}

	/// <summary>
	/// Runs in two passes. The first destroys UI for items out of view or of the wrong prefab type
	/// and flags items that need new UI through their enabled flag; the second builds UI for the
	/// flagged items. Destroying first returns objects to the pools before any are taken out. The
	/// dirty queue is cleared because every item has now been checked.
	/// </summary>
	private void CheckAllItemUI()
	{
		foreach (ListItemProxy allItem in _allItem)
		{
			CheckCreateOrDestroyUI(allItem, allItem.GetListPosition());
		}
		foreach (ListItemProxy allItem2 in _allItem)
		{
			if (allItem2.IsEnabled())
			{
				allItem2.SetEnabled(false);
				UIListItemBase uIListItemBase = GenerateItemUI(allItem2.GetPrefabName());
				if (uIListItemBase != null)
				{
					uIListItemBase.Proxy = allItem2;
					uIListItemBase.UpdateItem(allItem2.GetItemData());
				}
				allItem2.SetItemUI(uIListItemBase);
			}
		}
		_dirtyItem.Clear();
	}

	/// <summary>
	/// Overlap test between the item's box and the clip rect enlarged by 25% on each dimension, so
	/// items just outside the visible area already have UI. The boxes are compared centre to centre
	/// against half their summed sizes. Example: a clip 400 wide centred at 0 becomes 500; an item
	/// 100 wide centred at x 290 is inside, since 290 &lt; 300.
	/// </summary>
	private bool ItemInsideView(ListItemProxy item, Vector3 pos)
	{
		Vector3 vector = ListSpaceToClipPanelSpaceTrans(pos);
		Vector3 vector2 = vector + item.GetScaledPivot();
		Vector3 vector3 = item.GetScaledMotionFactor();
		Vector4 clipRect = GetClipRect();
		clipRect.w *= 1.25f;
		clipRect.z *= 1.25f;
		vector2.x += vector3.x / 2f;
		vector2.y -= vector3.y / 2f;
		if (Mathf.Abs(vector2.x - clipRect.x) < (vector3.x + clipRect.z) / 2f && Mathf.Abs(vector2.y - clipRect.y) < (vector3.y + clipRect.w) / 2f)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Clears the enabled flag first, so afterwards it is set only on a visible, in-view item that
	/// has no UI and needs one built. UI of the wrong type is destroyed before that check, so the
	/// item then gets UI of its current type.
	/// </summary>
	private void CheckCreateOrDestroyUI(ListItemProxy item, Vector3 lefttopbackAtList)
	{
		string itemType = item.GetPrefabName();
		item.SetEnabled(false);
		if (item.IsVisible() && ItemInsideView(item, lefttopbackAtList))
		{
			if (item.GetItemUI() != null && item.GetItemUI().ItemUIType != itemType)
			{
				DestroyItemUI(item);
			}
			if (item.GetItemUI() == null)
			{
				item.SetEnabled(true);
			}
		}
		else if (item.GetItemUI() != null)
		{
			DestroyItemUI(item);
		}
	}

	/// <summary>
	/// Unlinks proxy and UI in both directions before pooling the UI, so the pooled object no
	/// longer refers to the proxy.
	/// </summary>
	private void DestroyItemUI(ListItemProxy item)
	{
		UIListItemBase uIListItemBase = item.GetItemUI();
		if (uIListItemBase != null)
		{
			uIListItemBase.Proxy = null;
			item.SetItemUI(null);
			DestroyItemUI(uIListItemBase);
		}
	}

	/// <summary>
	/// Takes a UI object for a prefab name from its pool, creating the pool on first use. When the
	/// pool is empty and a template of that name exists, one clone is made under the template's
	/// parent with the template's local transform, then pushed inactive. The popped object is
	/// tagged with its type and activated only if it has a UIListItemBase; otherwise null is
	/// returned.
	/// </summary>
	public UIListItemBase GenerateItemUI(string type)
	{
		if (!_itemPool.TryGetValue(type, out Stack<GameObject> value))
		{
			value = new Stack<GameObject>();
			_itemPool.Add(type, value);
		}
		if (value.Count == 0 && _prefabs.TryGetValue(type, out GameObject value2))
		{
			int num = _poolSize[type];
			GameObject gameObject = UnityEngine.Object.Instantiate(value2);
			gameObject.transform.parent = value2.transform.parent;
			gameObject.transform.localScale = value2.transform.localScale;
			gameObject.transform.localRotation = value2.transform.localRotation;
			gameObject.transform.localPosition = value2.transform.localPosition;
			value.Push(gameObject);
			// Example: the first clone of a type named Row is named Row1, because the counter
			// starts at 1.
			gameObject.name = type + num;
			_poolSize[type] = num + 1;
			NGUITools.SetActive(gameObject, state: false);
		}
		GameObject gameObject2 = value.Pop();
		UIListItemBase component = gameObject2.GetComponent<UIListItemBase>();
		if (component != null)
		{
			component.Destroyed = false;
			component.ItemUIType = type;
			NGUITools.SetActive(gameObject2, state: true);
			return component;
		}
		return null;
	}

	/// <summary>
	/// Measures an item by filling the template itself with the data and reading its size. An
	/// inactive template is activated and left active. Unknown types, or templates without
	/// UIListItemBase, give a zero vector.
	/// </summary>
	public Vector3 GetPrefabSize(string type, ListItemData data)
	{
		Vector3 result = new Vector3(0f, 0f, 0f);
		if (_prefabs.TryGetValue(type, out GameObject value))
		{
			UIListItemBase component = value.GetComponent<UIListItemBase>();
			if (component != null)
			{
				if (!component.gameObject.activeSelf)
				{
					NGUITools.SetActive(component.gameObject, state: true);
				}
				component.UpdateItem(data);
				result = component.GetSize();
			}
		}
		return result;
	}

	/// <summary>
	/// Returns a UI object to the pool of its ItemUIType, resetting its scale to one and
	/// deactivating it. Objects whose type has no pool are left as they are.
	/// </summary>
	public void DestroyItemUI(UIListItemBase ui)
	{
		if (ui == null)
		{
			return;
		}
		if (_itemPool.TryGetValue(ui.ItemUIType, out Stack<GameObject> value))
		{
			value.Push(ui.gameObject);
			ui.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			ui.Destroyed = true;
			NGUITools.SetActive(ui.gameObject, state: false);
		}
	}

	/// <summary>
	/// Registers each ListItemPrefab below this object as a template; Awake calls it.
	/// </summary>
	protected virtual void _InitItemPool()
	{
		ListItemPrefab[] array = _ScanPrefab();
		foreach (ListItemPrefab prefab in array)
		{
			_AddPrefab(prefab);
		}
	}

	/// <summary>
	/// Keys the template by its GameObject name, so two templates with the same name make
	/// Dictionary.Add throw. The template is activated, and any UIListItemBase on it is replaced
	/// with the type from _itemType. If no type is registered for the name, UIListItemBase itself
	/// is used and registered. The new component is marked Destroyed, as pooled objects are.
	/// </summary>
	protected void _AddPrefab(ListItemPrefab prefab)
	{
		Transform transform = prefab.transform;
		string text = transform.name;
		_prefabs.Add(text, transform.gameObject);
		NGUITools.SetActive(transform.gameObject, state: true);
		_poolSize.Add(text, 1);
		UIListItemBase uIListItemBase = transform.GetComponent<UIListItemBase>();
		if (uIListItemBase != null)
		{
			UnityEngine.Object.DestroyImmediate(uIListItemBase);
		}
		if (_itemType.ContainsKey(text))
		{
			uIListItemBase = transform.gameObject.AddComponent(_itemType[text]) as UIListItemBase;
		}
		else
		{
			_itemType.Add(text, typeof(UIListItemBase));
			uIListItemBase = transform.gameObject.AddComponent<UIListItemBase>();
		}
		uIListItemBase.Destroyed = true;
	}

	protected ListItemPrefab[] _ScanPrefab()
	{
		return GetComponentsInChildren<ListItemPrefab>();
	}

	/// <summary>
	/// Setting a bar moves the onChange subscription from the old bar to the new one and resyncs
	/// its value; a new trigger displayer is created for each non-null bar.
	/// </summary>
	public UIScrollBar HScrollBar
	{
		get
		{
			return _hscrollBar;
		}
		set
		{
			if (_hscrollBar != null)
			{
				_hscrollBar.onChange -= OnHScrollBar;
			}
			_hscrollBar = value;
			if (_hscrollBar != null)
			{
				_hscrollTrigger = UIObjectTriggerDisplayer.Create(_hscrollBar.transform, 0.3f, 2f);
				_hscrollBar.onChange += OnHScrollBar;
			}
			RefreshScrollValue();
		}
	}

	public UIScrollBar VScrollBar
	{
		get
		{
			return _vscrollBar;
		}
		set
		{
			if (_vscrollBar != null)
			{
				_vscrollBar.onChange -= OnVScrollBar;
			}
			_vscrollBar = value;
			if (_vscrollBar != null)
			{
				_vscrollTrigger = UIObjectTriggerDisplayer.Create(_vscrollBar.transform, 0.3f, 2f);
				_vscrollBar.onChange += OnVScrollBar;
			}
			RefreshScrollValue();
		}
	}

	/// <summary>
	/// Mirrors Position onto the bars. A bar is hidden and zeroed when the content fits the clip on
	/// its axis. Otherwise its value is the scrolled fraction of the overflow, clamped to 0..1. The
	/// bar size shrinks with the overflow ratio r, clamped to 0..20, as (21 - r) / 41. Example:
	/// content 800 wide in a 400 clip gives r 1 and bar size 20/41; Position.x -200 gives value
	/// 0.5.
	/// </summary>
	private void RefreshScrollValue()
	{
		if (HScrollBar != null)
		{
			if (Size.x <= GetClipRect().z)
			{
				HScrollBar.gameObject.SetActive(value: false);
				HScrollBar.scrollValue = 0f;
			}
			else
			{
				if (!HScrollBar.gameObject.activeSelf)
				{
					HScrollBar.gameObject.SetActive(value: true);
				}
				float num = (0f - Position.x) / (Size.x - GetClipRect().z);
				if (num > 1f)
				{
					num = 1f;
				}
				else if (num < 0f)
				{
					num = 0f;
				}
				_hscrollBanned = true;
				if (GetClipRect().z > 0f)
				{
					float num2 = Mathf.Clamp((Size.x - GetClipRect().z) / GetClipRect().z, 0f, 20f);
					num2 = (20f - num2 + 1f) / 41f;
					if (Mathf.Abs(num2 - HScrollBar.barSize) > 0.001f)
					{
						HScrollBar.barSize = num2;
					}
				}
				// The trigger fires only when the value really changes.
				if (Mathf.Abs(HScrollBar.scrollValue - num) > 1E-07f)
				{
					_hscrollTrigger.Trigger();
				}
				HScrollBar.scrollValue = num;
				_hscrollBanned = false;
			}
		}
		if (!(VScrollBar != null))
		{
			return;
		}
		if (Size.y <= GetClipRect().w)
		{
			VScrollBar.gameObject.SetActive(value: false);
			VScrollBar.scrollValue = 0f;
			return;
		}
		if (!VScrollBar.gameObject.activeSelf)
		{
			VScrollBar.gameObject.SetActive(value: true);
		}
		// Position.y grows as content scrolls up, so unlike the horizontal value this needs no
		// sign flip.
		float num3 = Position.y / (Size.y - GetClipRect().w);
		if (num3 > 1f)
		{
			num3 = 1f;
		}
		else if (num3 < 0f)
		{
			num3 = 0f;
		}
		_vscrollBanned = true;
		if (GetClipRect().w > 0f)
		{
			float num4 = Mathf.Clamp((Size.y - GetClipRect().w) / GetClipRect().w, 0f, 20f);
			num4 = (20f - num4 + 1f) / 41f;
			if (Mathf.Abs(num4 - VScrollBar.barSize) > 0.001f)
			{
				VScrollBar.barSize = num4;
			}
		}
		if (Mathf.Abs(VScrollBar.scrollValue - num3) > 1E-07f)
		{
			_vscrollTrigger.Trigger();
		}
		VScrollBar.scrollValue = num3;
		_vscrollBanned = false;
	}

	/// <summary>
	/// Inverse of RefreshScrollValue: turns the bar fraction back into a list x and moves there
	/// without refreshing the bars, so dragging the bar does not write back into it. This Move
	/// overload also leaves lastMove unchanged. Example: value 0.5 with 800 content and a 400 clip
	/// targets x -200.
	/// </summary>
	private void OnHScrollBar(UIScrollBar sb)
	{
		if (!_hscrollBanned)
		{
			float num = sb.scrollValue;
			Vector4 clipRect = GetClipRect();
			Vector2 vector = Size;
			float x = (0f - num) * (vector.x - clipRect.z);
			Move(x - Position.x, 0f, refreshScroll: false);
		}
	}

	/// <summary>
	/// Same as OnHScrollBar for y, where the target is positive: value 0.5 with 800 content and a
	/// 400 clip gives y 200.
	/// </summary>
	private void OnVScrollBar(UIScrollBar sb)
	{
		if (!_vscrollBanned)
		{
			float num = sb.scrollValue;
			Vector4 clipRect = GetClipRect();
			Vector2 vector = Size;
			float y = num * (vector.y - clipRect.w);
			Move(0f, y - Position.y, refreshScroll: false);
		}
	}

	/// <summary>
	/// When set, item springs clamp their destination to the list edges and spring the list back
	/// one frame after finishing. It is reset to defaultItemSpringAtEdge after each item spring.
	/// </summary>
	public bool NextItemSpringAtEdge { get; set; }

	public bool IsSpringing => _springing;

	/// <summary>
	/// Per-frame spring step called from Update; does nothing when idle or disabled.
	/// </summary>
	private void SpringUpdate()
	{
		if (!_springing || _springDisabled)
		{
			return;
		}
		switch (_springType)
		{
		case SpringType.Item:
			SpringItem();
			break;
		case SpringType.Position2:
			SpringPos();
			break;
		}
	}

	public void CheckSpringListBack()
	{
		if (sprintToClipPanel)
		{
			SpringListBack();
		}
	}

	/// <summary>
	/// Clamps a target to the scrollable range: x between min(0, clipWidth - Size.x) and 0, and y
	/// between 0 and max(0, Size.y - clipHeight). Example: content 1000 wide in a 400 clip allows x
	/// from -600 to 0; content narrower than the clip allows only 0.
	/// </summary>
	private void CutPositionToEdge(ref float dstX, ref float dstY)
	{
		Vector4 clipRect = GetClipRect();
		float num = 0f - (Size.x - clipRect.z);
		if (num > 0f)
		{
			num = 0f;
		}
		if (dstX < num)
		{
			dstX = num;
		}
		else if (dstX > 0f)
		{
			dstX = 0f;
		}
		float num2 = Size.y - clipRect.w;
		if (num2 < 0f)
		{
			num2 = 0f;
		}
		if (dstY > num2)
		{
			dstY = num2;
		}
		else if (dstY < 0f)
		{
			dstY = 0f;
		}
	}

	/// <summary>
	/// Springs with strength 10 to the nearest in-range position. Axes already in range are held
	/// fixed, so only the over-scrolled axis moves.
	/// </summary>
	private void SpringListBack()
	{
		float dstX = Position.x;
		float dstY = Position.y;
		CutPositionToEdge(ref dstX, ref dstY);
		bool fixX = false;
		bool fixY = false;
		if (dstX == Position.x)
		{
			fixX = true;
		}
		if (dstY == Position.y)
		{
			fixY = true;
		}
		SpringTo(dstX, dstY, 10f, fixX, fixY);
	}

	/// <summary>
	/// Waits the given number of frames, then springs back; SpringItem uses it with one frame after
	/// an edge-clamped spring.
	/// </summary>
	private IEnumerator _CoSpringListBack(int frame)
	{
		while (frame > 0)
		{
			yield return null;
			frame--;
		}
		SpringListBack();
	}

	/// <summary>
	/// One step of an item spring. A null target, or one whose index is negative as set on removal,
	/// ends the spring; a target with no position yet is waited for. The destination puts the
	/// item's left edge at _target.x of the free clip width and its top at _target.y of the free
	/// height. Example: an item at x 600, width 100, in a 400 clip with _target.x 0.5 gives -600 +
	/// 150 = -450, which centres the item.
	/// </summary>
	private void SpringItem()
	{
		float deltaTime = Time.deltaTime;
		if (_itemTarget == null || _itemTarget.GetItemIndex() < 0)
		{
			_itemTarget = null;
			SpringEnd();
		}
		else if (_itemTarget.IsPositionSet())
		{
			Vector3 vector = _itemTarget.GetListPosition();
			Vector3 vector2 = _itemTarget.GetScaledItemSize();
			Vector4 clipRect = GetClipRect();
			Vector2 vector3 = new Vector2((0f - vector.x) + Mathf.Max(clipRect.z - vector2.x, 0f) * _target.x, (0f - vector.y) - Mathf.Max(clipRect.w - vector2.y, 0f) * _target.y);
			if (NextItemSpringAtEdge)
			{
				float dstX = vector3.x;
				float dstY = vector3.y;
				CutPositionToEdge(ref dstX, ref dstY);
				vector3.Set(dstX, dstY);
			}
			Vector2 vector4 = new Vector2(Position.x, Position.y);
			Vector2 vector5 = BoundsUtility.SpringLerp(Position, vector3, _strength, deltaTime);
			// Within _threshold on both free axes: snap to the destination, end the spring and
			// raise onSpringFinished before this frame's Move is applied.
			if (_fixX || _threshold >= Mathf.Abs(vector5.x - vector3.x))
			{
				if (_fixY || _threshold >= Mathf.Abs(vector5.y - vector3.y))
				{
					vector5.x = vector3.x;
					vector5.y = vector3.y;
					SpringEnd();
					if (NextItemSpringAtEdge)
					{
						StartCoroutine(_CoSpringListBack(1));
					}
					NextItemSpringAtEdge = defaultItemSpringAtEdge;
				}
			}
			// Fixed axes keep their current coordinate, whatever SpringLerp returned.
			if (_fixX)
			{
				vector5.x = vector4.x;
			}
			if (_fixY)
			{
				vector5.y = vector4.y;
			}
			Move(vector5.x - vector4.x, vector5.y - vector4.y);
		}
	}

	/// <summary>
	/// One step of a position spring toward _target. Unlike SpringItem, onSpringFinished is raised
	/// after the final Move.
	/// </summary>
	private void SpringPos()
	{
		float deltaTime = Time.deltaTime;
		if (_threshold == 0f)
		{
			_threshold = (_target - Position).magnitude * 0.005f;
		}
		bool flag = false;
		Vector2 vector = new Vector2(Position.x, Position.y);
		Vector2 vector2 = BoundsUtility.SpringLerp(Position, _target, _strength, deltaTime);
		// Snaps when the distance left after this step is within _threshold.
		if (_threshold >= Vector3.Magnitude(vector2 - _target))
		{
			vector2.x = _target.x;
			vector2.y = _target.y;
			_springing = false;
			flag = true;
		}
		if (_fixX)
		{
			vector2.x = vector.x;
		}
		if (_fixY)
		{
			vector2.y = vector.y;
		}
		Move(vector2.x - vector.x, vector2.y - vector.y);
		if (flag && onSpringFinished != null)
		{
			onSpringFinished();
		}
	}

	private void SpringEnd()
	{
		if (onSpringFinished != null)
		{
			onSpringFinished();
		}
		_springing = false;
	}

	public void SpringTo(float x, float y, float strength)
	{
		SpringTo(x, y, strength, fixX: false, fixY: false);
	}

	/// <summary>
	/// Starts or retargets an item spring only when IsSpringNotNecessary returns true, which
	/// happens when the item has a position and lies more than one unit off on a free axis. Here x
	/// and y are the fractions of free clip space used by SpringItem.
	/// </summary>
	public void SpringTo(ListItemProxy item, float x, float y, float strength, bool fixX, bool fixY)
	{
		if (item.GetListView() == this && IsSpringNotNecessary(item, x, y, fixX, fixY))
		{
			_itemTarget = item;
			_target.Set(x, y);
			_springType = SpringType.Item;
			if (!_springing)
			{
				_springing = true;
			}
			_fixX = fixX;
			_fixY = fixY;
		}
	}

	/// <summary>
	/// Starts or retargets a position spring; a running spring switches to the new target without
	/// restarting.
	/// </summary>
	public void SpringTo(float x, float y, float strength, bool fixX, bool fixY)
	{
		_target.Set(x, y);
		_strength = strength;
		_springType = SpringType.Position2;
		if (!_springing)
		{
			_springing = true;
		}
		_fixX = fixX;
		_fixY = fixY;
	}

	/// <summary>
	/// Stops the spring; with jumpToDst the list first moves straight to _target.
	/// </summary>
	public void EndSpring(bool jumpToDst)
	{
		if (jumpToDst)
		{
			Move(_target.x - Position.x, _target.y - Position.y);
			_springing = false;
		}
		else
		{
			_springing = false;
		}
	}

	public void EnableSpring(bool enable)
	{
		_springDisabled = !enable;
	}

	public void ForeUnloadAllItem()
	{
		foreach (ListItemProxy allItem in _allItem)
		{
			allItem.RunPreloadExit();
		}
	}

	/// <summary>
	/// Returns true when a spring is needed. It returns false for an item with no position, and for
	/// one already within one unit of its destination on every free axis. In that second case the
	/// list moves half the remaining distance and NextItemSpringAtEdge is reset; for example, 0.8
	/// units off on x moves the list 0.4. The destination is computed as in SpringItem.
	/// </summary>
	private bool IsSpringNotNecessary(ListItemProxy proxy, float dstx, float dsty, bool fixX, bool fixY)
	{
		if (!proxy.IsPositionSet())
		{
			return false;
		}
		Vector3 vector = proxy.GetListPosition();
		Vector3 vector2 = proxy.GetScaledItemSize();
		Vector4 clipRect = GetClipRect();
		Vector2 vector3 = new Vector2((0f - vector.x) + Mathf.Max(clipRect.z - vector2.x, 0f) * dstx, (0f - vector.y) - Mathf.Max(clipRect.w - vector2.y, 0f) * dsty);
		if (NextItemSpringAtEdge)
		{
			float dstX = vector3.x;
			float dstY = vector3.y;
			CutPositionToEdge(ref dstX, ref dstY);
			vector3.Set(dstX, dstY);
		}
		Vector2 vector4 = new Vector2(Position.x, Position.y);
		if ((fixX || 1f >= Mathf.Abs(vector4.x - vector3.x)) && (fixY || 1f >= Mathf.Abs(vector4.y - vector3.y)))
		{
			Move(fixX ? 0f : (vector3.x - vector4.x) / 2f, fixY ? 0f : (vector3.y - vector4.y) / 2f);
			NextItemSpringAtEdge = defaultItemSpringAtEdge;
			return false;
		}
		return true;
	}

	/// <summary>
	/// Moves the list back inside the clip at once, without a spring, after clamping each axis to
	/// its edges. When the content is smaller than the clip, xLeft and yTop pin it to the left or
	/// top instead of the right or bottom. xFix and yFix leave an axis unmoved. Example: content
	/// 300 wide in a 400 clip at x 0 gives 100, right-aligned; with xLeft it becomes 0.
	/// </summary>
	public void RestrictPosInClipPanel(bool xLeft, bool yTop, bool xFix, bool yFix)
	{
		float num = ((Position.x > 0f) ? 0f : ((!(Position.x + Size.x < GetClipRect().z)) ? Position.x : (GetClipRect().z - Size.x)));
		float num2 = ((Position.y < 0f) ? 0f : ((!(Position.y - Size.y > 0f - GetClipRect().w)) ? Position.y : (Size.y - GetClipRect().w)));
		if (xLeft && num > 0f)
		{
			num = 0f;
		}
		else if (!xLeft && num + Size.x < GetClipRect().z)
		{
			num = GetClipRect().z - Size.x;
		}
		if (yTop && num2 <= 0f)
		{
			num2 = 0f;
		}
		else if (!yTop && num2 - Size.y > 0f - GetClipRect().w)
		{
			num2 = Size.y - GetClipRect().w;
		}
		Move(xFix ? 0f : (num - Position.x), yFix ? 0f : (num2 - Position.y));
	}

	public bool Dirty
	{
		get
		{
			return _dirty;
		}
		set
		{
			_dirty = value;
		}
	}

	public bool ShouldCheckAllItemUI
	{
		get
		{
			return _shouldCheckAllUI;
		}
		set
		{
			_shouldCheckAllUI = value;
		}
	}

	/// <summary>
	/// Setting moves by the difference through Move, so items, UI and scroll bars follow.
	/// </summary>
	public Vector2 Position
	{
		get
		{
			return _listPos;
		}
		set
		{
			Move(value.x - _listPos.x, value.y - _listPos.y);
		}
	}

	/// <summary>
	/// Bounding box of the visible items, recomputed only after a layout has invalidated it.
	/// </summary>
	public Vector3 Size
	{
		get
		{
			if (_sizeChanged)
			{
				RecaculateSize();
			}
			return _listSize;
		}
	}

	public string DefaultItemType
	{
		get
		{
			return _defaultItemType;
		}
		set
		{
			_defaultItemType = value;
		}
	}

	/// <summary>
	/// Either the selected item alone or an empty array.
	/// </summary>
	public ListItemProxy[] HighlightItems
	{
		get
		{
			if (_currentSelectItem != null)
			{
				return new ListItemProxy[1]
				{
					_currentSelectItem
				};
			}
			return new ListItemProxy[0];
		}
	}

	/// <summary>
	/// Affects only items added afterwards.
	/// </summary>
	public void SetMediator<T>() where T : ItemMediator
	{
		_mediatorType = typeof(T);
	}

	/// <summary>
	/// Only names already registered in _itemType are accepted, which _AddPrefab does during Awake
	/// through _InitItemPool. The template's component is swapped at once, but clones already
	/// created keep their old component.
	/// </summary>
	public void SetPrefabType<T>(string pref) where T : UIListItemBase
	{
		if (_itemType.ContainsKey(pref))
		{
			_itemType[pref] = typeof(T);
			if (_prefabs.ContainsKey(pref))
			{
				UIListItemBase uIListItemBase = _prefabs[pref].GetComponent<UIListItemBase>();
				if (uIListItemBase != null)
				{
					UnityEngine.Object.DestroyImmediate(uIListItemBase);
				}
				uIListItemBase = _prefabs[pref].AddComponent<T>();
				uIListItemBase.Destroyed = true;
			}
		}
		else
		{
			Debug.Log("The prefab " + pref + " don't exist in list, you try to set type as:" + typeof(T).Name);
		}
	}

	public bool Visible => GetClipPanelTransform().gameObject.activeSelf;

	/// <summary>
	/// Jumps, without a spring, so the item sits in the clip at the given fractions: -1 puts it at
	/// the left or top edge, 0 centres it and 1 puts it at the right or bottom edge. A fraction
	/// outside -1..1 leaves that axis unmoved, and an out-of-range index does nothing. Example: an
	/// item at x 600, width 100, in a 400 clip with xpercent 1 gives -300, so its right edge meets
	/// the clip's right edge.
	/// </summary>
	public void MoveToItem(int index, float xpercent, float ypercent)
	{
		if (index >= 0 && index < _actualItemCount)
		{
			ListItemProxy listViewItemData = _allItem[index];
			Vector3 vector = listViewItemData.GetScaledItemSize();
			Vector3 vector2 = listViewItemData.GetListPosition();
			Vector4 clipRect = GetClipRect();
			float num = 0f;
			float num2 = 0f;
			if (Mathf.Abs(xpercent) <= 1f)
			{
				float num3 = (0f - vector2.x - vector.x / 2f) + clipRect.z / 2f;
				num3 += xpercent * (clipRect.z - vector.x) / 2f;
				num = num3 - Position.x;
			}
			if (Mathf.Abs(ypercent) <= 1f)
			{
				float num3 = (0f - vector2.y) + vector.y / 2f - clipRect.w / 2f;
				num3 -= ypercent * (clipRect.w - vector.y) / 2f;
				num2 = num3 - Position.y;
			}
			Move(num, num2);
		}
	}

	/// <summary>
	/// Used by drags and springs; adds the delta to lastMove for auto-selection.
	/// </summary>
	public void Move(float x, float y)
	{
		Move(x, y, refreshScroll: true);
		lastMove.Set(x + lastMove.x, y + lastMove.y);
	}

	/// <summary>
	/// PreMove may change the deltas before anything moves. The UI check runs here immediately,
	/// which clears any pending full check.
	/// </summary>
	public void Move(float x, float y, bool refreshScroll)
	{
		PreMove(ref x, ref y);
		_listPos.x += x;
		_listPos.y += y;
		foreach (ListItemProxy allItem in _allItem)
		{
			allItem.MoveItem(x, y);
		}
		PostMove(x, y);
		if (onMove != null)
		{
			onMove(this, x, y, null);
		}
		ShouldCheckAllItemUI = false;
		CheckAllItemUI();
		if (refreshScroll)
		{
			RefreshScrollValue();
		}
	}

	/// <summary>
	/// Maps a list-space point to clip-panel space. clipRange is centre x, centre y, width, height,
	/// so the list origin sits at the clip's top-left corner, shifted by the list position.
	/// </summary>
	public Vector3 ListSpaceToClipPanelSpaceTrans(Vector3 rectInList)
	{
		if (_clipPanel == null)
		{
			_clipPanel = UIPanel.Find(base.transform);
			_clipPanelTrans = _clipPanel.transform;
		}
		Vector4 clipRange = _clipPanel.clipRange;
		rectInList.x = rectInList.x + clipRange.x - clipRange.z / 2f + _listPos.x;
		rectInList.y = rectInList.y + clipRange.y + clipRange.w / 2f + _listPos.y;
		return rectInList;
	}

	public Transform GetClipPanelTransform()
	{
		if (_clipPanelTrans == null)
		{
			_clipPanel = UIPanel.Find(base.transform);
			_clipPanelTrans = _clipPanel.transform;
		}
		return _clipPanelTrans;
	}

	/// <summary>
	/// Returns the NGUI clip range as centre x, centre y, width, height; z and w are the sizes used
	/// throughout.
	/// </summary>
	public Vector4 GetClipRect()
	{
		if (_clipPanel == null)
		{
			_clipPanel = UIPanel.Find(base.transform);
			_clipPanelTrans = _clipPanel.transform;
		}
		return _clipPanel.clipRange;
	}

	/// <summary>
	/// Lays out at once, instead of waiting for Update, when forced or dirty.
	/// </summary>
	public void RefreshLayout(bool force)
	{
		if (force || Dirty)
		{
			DoArrangeItems(_allItem);
		}
	}

	/// <summary>
	/// Returns null for an index at or past the end.
	/// </summary>
	public ListItemProxy this[int index]
	{
		get
		{
			if (index >= _actualItemCount)
			{
				return null;
			}
			return _allItem[index];
		}
	}

	public int Length => _actualItemCount;

	/// <summary>
	/// Removes from the end so no renumbering is needed, then stops any spring without moving. The
	/// position is reset to zero directly, not through Move.
	/// </summary>
	public void RemoveAll()
	{
		while (_actualItemCount > 0)
		{
			RemoveAtOnce(_actualItemCount - 1);
		}
		EndSpring(jumpToDst: false);
		_listPos = Vector2.zero;
		RefreshScrollValue();
	}

	/// <summary>
	/// Only forwards to OnDelItem, whose base version marks the layout dirty without removing
	/// anything; RemoveAtOnce removes immediately.
	/// </summary>
	public void Remove(int index)
	{
		if (_actualItemCount > index && index >= 0)
		{
			OnDelItem(index);
		}
	}

	/// <summary>
	/// Detaches the proxy fully: drops it from the dirty queue, notifies its data, pools its UI and
	/// sets its index to -1, which also ends an item spring aimed at it. Later items are renumbered
	/// so indexes match positions again.
	/// </summary>
	public void RemoveAtOnce(int index)
	{
		if (_actualItemCount > index && index >= 0)
		{
			ListItemProxy listViewItemData = _allItem[index];
			_allItem.RemoveAt(index);
			_dirtyItem.Remove(listViewItemData);
			listViewItemData.GetItemData().OnRemoveItem(listViewItemData);
			DestroyItemUI(listViewItemData);
			listViewItemData.SetItemIndex(-1);
			_actualItemCount--;
			Dirty = true;
			for (int i = index; i < _actualItemCount; i++)
			{
				_allItem[i].SetItemIndex(i);
			}
		}
	}

	public ListItemProxy InsertItem(ListItemData data, int index)
	{
		return AddItem(data, string.Empty, null, index);
	}

	public ListItemProxy InsertItem(ListItemData data, string type, int index)
	{
		return AddItem(data, type, null, index);
	}

	public ListItemProxy AddItem(ListItemData data)
	{
		return AddItem(data, string.Empty, null, _actualItemCount);
	}

	public ListItemProxy AddItem(ListItemData data, string type)
	{
		return AddItem(data, type, null, _actualItemCount);
	}

	public ListItemProxy AddItem<T>(ListItemData data) where T : ListItemProxy, new()
	{
		return AddItem<T>(data, string.Empty, _actualItemCount);
	}

	public ListItemProxy AddItem<T>(ListItemData data, string type) where T : ListItemProxy, new()
	{
		return AddItem<T>(data, type, _actualItemCount);
	}

	public ListItemProxy InsertItem<T>(ListItemData data, int index) where T : ListItemProxy, new()
	{
		return AddItem<T>(data, string.Empty, index);
	}

	public ListItemProxy AddItem<T>(ListItemData data, string type, int index) where T : ListItemProxy, new()
	{
		T item = Activator.CreateInstance<T>();
		return AddItem(data, type, item, index);
	}

	/// <summary>
	/// Central add. An empty type falls back to DefaultItemType, a null proxy to a plain
	/// ListItemProxy, and the index is clamped to 0..Length. The proxy gets a fresh mediator, this
	/// list, its prefab name and its data, and the data is linked back to it. OnAddItem runs before
	/// the count grows, so it sees the old Length.
	/// </summary>
	public ListItemProxy AddItem(ListItemData data, string type, ListItemProxy item, int index)
	{
		if (string.IsNullOrEmpty(type))
		{
			type = DefaultItemType;
		}
		if (item == null)
		{
			item = new ListItemProxy();
		}
		if (index < 0)
		{
			index = 0;
		}
		else if (index > _actualItemCount)
		{
			index = _actualItemCount;
		}
		item.SetItemIndex(index);
		item.SetHandler(_mediatorType.GetConstructor(new Type[0]).Invoke(new UnityEngine.Object[0]) as ItemMediator);
		item.SetListView(this);
		item.SetPrefabName(type);
		item.SetItemData(data);
		data.SetProxy(item);
		_allItem.Insert(index, item);
		// Renumbers the items after the inserted one. The bound is the old count, which is now the
		// last index; for example, inserting at 1 into 3 items renumbers positions 2 and 3.
		for (int num = index + 1; num <= _actualItemCount; num++)
		{
			_allItem[num].SetItemIndex(num);
		}
		OnAddItem(index);
		_actualItemCount++;
		return item;
	}

	private void Awake()
	{
		_InitItemPool();
		NextItemSpringAtEdge = defaultItemSpringAtEdge;
	}

	/// <summary>
	/// Re-enabling requests a layout and, with autoSelect, springs to the selection.
	/// </summary>
	private void OnEnable()
	{
		Dirty = true;
		if (autoSelect)
		{
			SpringToSelectedItem();
		}
	}

	/// <summary>
	/// Each frame: advance the spring, run a pending layout, then either a full UI check when one
	/// was requested or the incremental check of queued items. Dirty is cleared before arranging,
	/// so a layout that sets it again, as an auto-size change does, runs once more the next frame.
	/// </summary>
	private void Update()
	{
		SpringUpdate();
		if (_dirty)
		{
			Dirty = false;
			DoArrangeItems(_allItem);
		}
		if (_shouldCheckAllUI)
		{
			CheckAllItemUI();
			ShouldCheckAllItemUI = false;
			_dirtyItem.Clear();
		}
		else
		{
			if (_dirtyItem.Count == 0)
			{
				return;
			}
			// Same two-pass scheme as CheckAllItemUI, limited to the queued items.
			foreach (ListItemProxy item in _dirtyItem)
			{
				CheckCreateOrDestroyUI(item, item.GetListPosition());
			}
			foreach (ListItemProxy item2 in _dirtyItem)
			{
				if (item2.IsEnabled())
				{
					item2.SetEnabled(false);
					UIListItemBase uIListItemBase = GenerateItemUI(item2.GetPrefabName());
					if (uIListItemBase != null)
					{
						uIListItemBase.Proxy = item2;
						uIListItemBase.UpdateItem(item2.GetItemData());
					}
					item2.SetItemUI(uIListItemBase);
				}
			}
			_dirtyItem.Clear();
		}
	}

	/// <summary>
	/// Lays out, then invalidates and recomputes Size. A change above 0.1 on x or y resizes the
	/// clip, which marks Dirty and causes one more layout the next frame; the UI check is left to
	/// the next Update. Afterwards the scroll bars are synced and the selection spring is
	/// retargeted.
	/// </summary>
	protected void DoArrangeItems(List<ListItemProxy> itemLists)
	{
		Vector3 listSize = _listSize;
		ArrangeItems(itemLists);
		ShouldCheckAllItemUI = true;
		_sizeChanged = true;
		Vector3 size = Size;
		if (Mathf.Abs(size.x - listSize.x) > 0.1f || Mathf.Abs(size.y - listSize.y) > 0.1f)
		{
			OnChangeSize_AutoSize();
		}
		RefreshScrollValue();
		if (CurrentSelectedItem != null)
		{
			SpringToSelectedItem();
		}
	}

	/// <summary>
	/// Bounding box of the visible items: x and z run from position to position plus size, and y
	/// from position minus size up to position. With no visible item the size is zero. Example: two
	/// 100 by 50 items at (0,0) and (100,0) give 200 wide and 50 high.
	/// </summary>
	protected void RecaculateSize()
	{
		bool flag = true;
		Vector3 vector = new Vector3(-99999f, -99999f, -99999f);
		Vector3 vector2 = new Vector3(99999f, 99999f, 99999f);
		for (int i = 0; i < _allItem.Count; i++)
		{
			if (!_allItem[i].IsVisible())
			{
				continue;
			}
			flag = false;
			Vector3 vector3 = _allItem[i].GetScaledItemSize();
			Vector3 vector4 = _allItem[i].GetListPosition();
			for (int j = 0; j < 3; j++)
			{
				float num = vector3[j] + vector4[j];
				float num2 = vector4[j];
				if (j == 1)
				{
					num = vector4[j];
					num2 = vector4[j] - vector3[j];
				}
				if (vector[j] < num)
				{
					vector[j] = num;
				}
				if (vector2[j] > num2)
				{
					vector2[j] = num2;
				}
			}
		}
		if (flag)
		{
			_listSize = new Vector3(0f, 0f, 0f);
		}
		else
		{
			for (int k = 0; k < 3; k++)
			{
				_listSize[k] = vector[k] - vector2[k];
			}
		}
		_sizeChanged = false;
	}

	protected List<ListItemProxy> AllItem => _allItem;

	public void AddHighLightItem(ListItemProxy proxy)
	{
		AddHighLight(proxy);
	}

	public void RemoveHighLightItem(ListItemProxy proxy)
	{
		DeleteHighLight(proxy);
	}

	public void ReplaceHighLightItem(ListItemProxy proxypre, ListItemProxy proxyafter)
	{
		RemoveHighLightItem(proxypre);
		AddHighLightItem(proxyafter);
	}

	protected void AddHighLight(int index)
	{
		AddHighLight(_allItem[index]);
	}

	/// <summary>
	/// Goes through CurrentSelectedItem, so the change event fires and the list springs.
	/// </summary>
	protected void AddHighLight(ListItemProxy proxy)
	{
		if (proxy.GetListView() == this && _currentSelectItem != proxy)
		{
			CurrentSelectedItem = proxy;
		}
	}

	protected void DeleteHighLight(int index)
	{
		DeleteHighLight(_allItem[index]);
	}

	/// <summary>
	/// Clears the selection if it is this proxy, then raises onHighlight with false as its param,
	/// whether or not the proxy was selected.
	/// </summary>
	protected void DeleteHighLight(ListItemProxy proxy)
	{
		if (_currentSelectItem == proxy)
		{
			_currentSelectItem = null;
		}
		if (onHighlight != null)
		{
			onHighlight(this, proxy, false);
		}
	}

	protected virtual void OnAddItem(int index)
	{
		Dirty = true;
	}

	protected virtual void OnDelItem(int index)
	{
		Dirty = true;
	}

	protected virtual bool OnCtrlOver()
	{
		return true;
	}

	protected virtual bool OnCtrlStart()
	{
		return true;
	}

	/// <summary>
	/// Raises onCtrlOver, then with autoSelect picks and springs to a selection from the drag
	/// accumulated since OnControlStart, and returns the subclass result.
	/// </summary>
	public bool OnControlOver()
	{
		if (onCtrlOver != null)
		{
			onCtrlOver(this);
		}
		if (autoSelect)
		{
			RefreshSelectItem();
		}
		return OnCtrlOver();
	}

	/// <summary>
	/// Resets the drag accumulator that OnControlOver later reads.
	/// </summary>
	public bool OnControlStart()
	{
		lastMove.Set(0f, 0f);
		return OnCtrlStart();
	}

	/// <summary>
	/// Hook that may change the deltas by reference before the list and items move.
	/// </summary>
	protected virtual void PreMove(ref float x, ref float y)
	{
	}

	protected virtual void PostMove(float x, float y)
	{
	}
}
