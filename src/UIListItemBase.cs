/*
 * A list item that measures its size and center against its list view, places itself by its
 * top-left corner using that measurement, and rescales itself to a requested size. RefreshSize
 * runs after every data update and scale change. When a BoxCollider exists, the collider's box,
 * mapped into the clip panel's space, takes the place of the widget bounds. Items marked Destroyed
 * are moved to NoWhere each frame, and enabling an item asks its bound proxy to refresh the
 * layout.
 */
using UnityEngine;
using DanceGame;

public class UIListItemBase : MonoBehaviour
{
    public static Vector3 NoWhere = new Vector3(99999f, 99999f, 0f);

    UIListView _parent;

	public GameObject Clone()
	{
		GameObject go = Instantiate(gameObject);
		return go;
	}

	Transform _cachedTransform;
	public Transform CachedTransform
	{
		get
		{
			if (_cachedTransform == null)
				_cachedTransform = transform;
			return _cachedTransform;
		}
	}

	Transform _cachedParentTransform;
	Transform CachedParentTransform
	{
		get
		{
			// RefreshSize measures the item relative to the list view's transform, which is cached
			// here after the first access.
			if (_cachedParentTransform == null)
				_cachedParentTransform = Parent.transform;
			return _cachedParentTransform;
		}
	}

	public bool Destroyed
	{
		get;
		set;
	}

	void SetTransformPosAt(float x, float y, float z)
	{
		Vector3 pos = new Vector3(x, y, z);
		CachedTransform.localPosition = pos;
	}
	public void SetLeftTopPos(float x, float y, float z)
	{
		// Converts a top-left corner into the pivot position; for example, a size of (100,40,0), a
		// zero center and x=0, y=0 give a localPosition of (50,-20,0).
		SetTransformPosAt(x + _size.x / 2 - _center.x , y - _size.y / 2 - _center.y, z - _size.z / 2 - _center.z);
	}
	public void SetScale(float x, float y, float z)
	{
		CachedTransform.localScale = new Vector3(x, y, z);
		RefreshSize();
	}
	public void SetSize(float x, float y, float z)
	{
		// Nothing changes until a size has been measured, so GetSize or RefreshSize must run
		// first.
		if (_size.x > 0.0001f || _size.y > 0.0001f || _size.z > 0.0001f)
		{
			// Scale is the ratio of the requested size to the current one. For example, a size of
			// 50 with a target of 100 sets the scale to 2.
			// A component with no measured extent keeps its current scale.
			Vector3 scale = CachedTransform.localScale;
			CachedTransform.localScale = new Vector3(_size.x > 0.0001f ? x / _size.x : scale.x, _size.y > 0.0001f ? y / _size.y : scale.y, _size.z > 0.0001f ? z / _size.z : scale.z);
			_size.x = x;
			_size.y = y;
			_size.z = z;
		}
	}

	Vector3 _size = new Vector3(0f, 0f, 0f);
	Vector3 _center = new Vector3(0f, 0f, 0f);
	public Vector3 GetSize()
	{
		// A size that is near zero on every axis counts as not yet measured, so an item with no
		// extent is measured again on every call.
		if (_size.x < 0.0001f && _size.y < 0.0001f && _size.z < 0.0001f)
		{
			RefreshSize();
		}
		return _size;
	}
	public virtual void Show(bool show)
	{
		if (show)
		{
			NGUITools.SetActive(gameObject, true);
		}
		else
		{
			NGUITools.SetActive(gameObject, false);
		}
	}

	string _uiType = string.Empty;
	public string ItemUIType
	{
		get
		{
			return _uiType;
		}
		set
		{
			// The type can be set only once; while it is non-empty, later assignments are ignored.
			if (string.IsNullOrEmpty(_uiType))
				_uiType = value;
		}
	}

	public void UpdateItem(ListItemData data)
	{
		OnUpdateItem(data);
		RefreshSize();
	}

	public void RefreshSize()
	{
		Bounds bounds = BoundsUtility.RelativeWidgetBounds(CachedParentTransform, CachedTransform);
		if (CachedCollider != null)
		{
			//修正剪裁盒的尺寸，使其符合所要求的裁剪行为
			float max = bounds.max.z;
			float min = bounds.min.z;
			// X and y come from the collider box, while z keeps the depth of the widget bounds,
			// and the result is carried through the item's world matrix into the clip panel's
			// local space.
			bounds = new Bounds(CachedCollider.center, CachedCollider.size);
			bounds.SetMinMax(new Vector3(bounds.min.x, bounds.min.y, min), new Vector3(bounds.max.x, bounds.max.y, max));
			Matrix4x4 m = CachedTransform.localToWorldMatrix;

			m = Parent.GetClipPanelTransform().worldToLocalMatrix * m;
			//包围盒还是按BOXCOLLIDER的包围盒为主，美术设置的UIWIDGET的尺寸仍然要保留，括始由UIWIDGET设置列表的初始尺寸
			bounds = BoundsUtility2.MatrixBounds(m, bounds);
		}
		// The center is stored as an offset from the current local position, so SetLeftTopPos
		// still works after the item moves.
		_size = bounds.size;
		//Bug: 如果center在子节点下，此处获取的bounds.center并不正确, 因此需要加上运动的偏移
		_center = bounds.center - transform.localPosition;
		OnRefreshSize();
	}

	//抽象函数放在UIItem 保证上层界面不会接触该函数
	protected virtual void OnUpdateItem(ListItemData data)
	{

	}

	protected virtual void OnRefreshSize()
	{

	}

	protected virtual void OnBindProxy(ListItemProxy proxy)
	{
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		//在列表中以外的位置，应不可见
		if (Destroyed)
		{
			// A destroyed item more than 10 units short of NoWhere on x or y is sent back there.
			if (CachedTransform.localPosition.x < NoWhere.x - 10 || CachedTransform.localPosition.y < NoWhere.y - 10)
			{
				CachedTransform.localPosition = NoWhere;
			}
		}
	}

	void OnEnable()
	{
		if (_proxy != null)
		{
			_proxy.RefreshLayout();
		}
	}

	public UIListView Parent
	{
		get
		{
			if (_parent == null)
			{
				// Unlike the animator's lookup, this search starts at the parent, so a UIListView
				// on the item itself is skipped.
				Transform t = transform.parent;
				while (t != null)
				{
					_parent = t.GetComponent<UIListView>();
					if (_parent != null)
					{
						break;
					}
					t = t.parent;
				}
			}
			return _parent;
		}
	}

	ListItemProxy _proxy;
	public ListItemProxy Proxy
	{
		get
		{
			return _proxy;
		}
		set
		{
			// OnBindProxy runs on every assignment, including null or the same proxy.
			_proxy = value;
			OnBindProxy(_proxy);
		}
	}

	//BOXCOLLIDER COMPONENT MUST HAS TO SET
	bool _colliderInited = false;
	BoxCollider _collider = null;
	public BoxCollider CachedCollider
	{
		get
		{
			// The flag also caches a missing collider, so GetComponent runs once, and a collider
			// added later is not picked up.
			if (!_colliderInited)
			{
				_collider = GetComponent<BoxCollider>();
				_colliderInited = true;
			}
			return _collider;
		}
	}
}
