/*
 * Keeps one list row's layout state and connects it to its on-screen item UI, which is created,
 * recycled or swapped independently of the proxy. Setting a prefab name looks up the prefab size
 * from the list view and derives from it the motion factor, pivot and item size; the list view's
 * layout pass then feeds positions and layout scale back in through SetItemPosition and
 * SetLayoutScale. Every position change or move re-runs the preload ranges, a small per-range
 * state machine that calls enter, exit and ready handlers as the row scrolls into and out of
 * snapped viewport-sized regions. Most setters only store values and push them to the UI when one
 * is attached and active, so calls made before a UI exists take effect when CreateItemUI or
 * SetItemUI attaches one.
 */
using System.Collections.Generic;

using UnityEngine;

namespace DanceGame
{
    public class ListItemProxy
    {
        /// <summary>
        /// One preload region: the fractions it stores are scaled by the clip size on every update,
        /// and its state records whether the enter handler has already succeeded.
        /// </summary>
        protected class PreloadRange
        {
            /// <summary>
            /// Holds the region's width and height as fractions of the clip width and height, not a
            /// corner position.
            /// </summary>
            public Vector2 RangeMin;
            /// <summary>
            /// Holds the exit margins as fractions of the clip size; entering uses no margin, so a
            /// row must move this much farther out before it exits.
            /// </summary>
            public Vector2 RangeMax;
            public enum State
            {
                WaitPreload,
                Preloaded
            }
            public RangeArriveDelegate EnterHandler;
            public RangeArriveDelegate ExitHandler;
            public RangeArriveDelegate ReadyHandler;
            public State CurrentState;
            /// <summary>
            /// A handler returns true to let the state change; returning false leaves the state as
            /// it is, so the same handler is called again on the next update.
            /// </summary>
            public delegate bool RangeArriveDelegate(ListItemProxy This);
        }
        private List<PreloadRange> _preloadRanges;
        private Vector3 _minOffset;
        private Vector3 _maxOffset;
        private Vector3 _pivot;
        private Vector3 _prefabSize;
        private Vector3 _scaleFactor;
        private Vector3 _motionFactor;
        private Vector3 _minScale;
        private Vector3 _scaleRange;
        private Vector3 _itemSize;
        private Vector3 _layoutScale;
        private UIListView _listView;
        private string _prefabName;
        private Vector3 _listPosition;
        private ListItemData _itemData;
        private UIListItemBase _itemUI;
        private Transform _itemTransform;
        private bool _visible;
        private bool _positionSet;
        private bool _highlighted;
        private int _itemIndex;
        private bool _enabled;
        private ItemMediator _handler;
        public ListItemProxy()
        {
            _minOffset = new Vector3(0f, 0f, 0f);
            _maxOffset = new Vector3(0f, 0f, 0f);
            _pivot = new Vector3(0f, 0f, 0f);
            _prefabSize = new Vector3(0f, 0f, 0f);
            _scaleFactor = new Vector3(1f, 1f, 1f);
            _motionFactor = new Vector3(0f, 0f, 0f);
            _minScale = new Vector3(0f, 0f, 0f);
            _scaleRange = new Vector3(1f, 1f, 1f);
            _itemSize = new Vector3(0f, 0f, 0f);
            _layoutScale = new Vector3(1f, 1f, 1f);
            _prefabName = string.Empty;
            _listPosition = new Vector3(0f, 0f, 0f);
            _visible = true;
            // -1 means no index has been assigned, and IsRangeVisible reports false until one is.
            _itemIndex = -1;
            _preloadRanges = new List<PreloadRange>();
        }
        /// <summary>
        /// Widens [min, max] outward to the nearest multiples of step. The cast truncates toward
        /// zero, so each side is corrected by one step. Example: step 100, min -30, max 250 gives 0
        /// and 200 after truncation, then -100 and 300 after correction.
        /// </summary>
        private void SnapToGrid(float step, float min, float max, out float snappedMin, out float snappedMax)
        {
            snappedMin = (int) (min / step) * step;
            snappedMax = (int) (max / step) * step;
            if (snappedMin > min)
            {
                snappedMin -= step;
            }
            if (snappedMax < max)
            {
                snappedMax += step;
            }
        }
        /// <summary>
        /// Tests whether the row overlaps the visible area, widened by the margins and then snapped
        /// outward to a grid of rangeWidth by rangeHeight cells. A negative width or height falls
        /// back to the clip size. Because of the snapping, a row counts as visible if it lies in
        /// any grid cell that the view touches.
        /// </summary>
        protected bool IsRangeVisible(float rangeWidth, float rangeHeight, float marginX, float marginY)
        {
            if (GetItemIndex() < 0)
            {
                return false;
            }
            Vector3 position = GetListPosition();
            Vector3 size = GetScaledItemSize();
            // List space grows downward into negative y, so the view's top-left corner in list
            // space is the negation of the scroll position.
            Vector3 viewOrigin = - GetListView().Position;
            Vector4 clipRect = GetListView().GetClipRect();
            if (rangeWidth < 0)
            {
                rangeWidth = clipRect.z;
            }
            if (rangeHeight < 0)
            {
                rangeHeight = clipRect.w;
            }
            float minX;
            float maxX;
            SnapToGrid(rangeWidth, viewOrigin.x - marginX, viewOrigin.x + clipRect.z + marginX, out minX, out maxX);
            float minY;
            float maxY;
            // Vertically the view covers the span from origin.y minus the clip height up to
            // origin.y.
            SnapToGrid(rangeHeight, viewOrigin.y - clipRect.w - marginY, viewOrigin.y + marginY, out minY, out maxY);
            // The row's position is treated as its top-left corner: its right edge must pass minX,
            // its left edge must lie before maxX, its bottom must lie above maxY and its top must
            // lie below minY.
            if ((position.x > minX - size.x) && (position.x < maxX) && (position.y < maxY + size.y) && (position.y > minY))
            {
                return true;
            }
            return false;
        }
        protected void AddPreloadRange(float rangeWidth, float rangeHeight, float marginX, float marginY, ListItemProxy.PreloadRange.RangeArriveDelegate enterHandler, ListItemProxy.PreloadRange.RangeArriveDelegate exitHandler)
        {
            AddPreloadRangeWithReady(rangeWidth, rangeHeight, marginX, marginY, enterHandler, exitHandler, null);
        }
        /// <summary>
        /// The ready handler can re-arm a Preloaded range: when it returns true, the range goes
        /// back to WaitPreload and is tested for entry again.
        /// </summary>
        protected void AddPreloadRangeWithReady(float rangeWidth, float rangeHeight, float marginX, float marginY, ListItemProxy.PreloadRange.RangeArriveDelegate enterHandler, ListItemProxy.PreloadRange.RangeArriveDelegate exitHandler, ListItemProxy.PreloadRange.RangeArriveDelegate readyHandler)
        {
			ListItemProxy.PreloadRange range;
			PreloadRange newRange = new PreloadRange();
			newRange.RangeMin = new Vector2(rangeWidth, rangeHeight);
			newRange.RangeMax = new Vector2(marginX, marginY);
			newRange.ExitHandler = exitHandler;
			newRange.EnterHandler = enterHandler;
			newRange.ReadyHandler = readyHandler;
			range = newRange;
            _preloadRanges.Add(range);
        }
        public void Refresh()
        {
            UpdatePreloadStates();
        }
        /// <summary>
        /// Forces every preloaded range to exit. Unlike UpdatePreloadStates, it ignores the exit
        /// handler's return value and always resets the state.
        /// </summary>
        public void RunPreloadExit()
        {
            foreach (PreloadRange current in _preloadRanges)
            {
                if (current.CurrentState == ListItemProxy.PreloadRange.State.Preloaded)
                {
                    if (current.ExitHandler != null)
                    {
                        current.ExitHandler(this);
                    }
                    current.CurrentState = ListItemProxy.PreloadRange.State.WaitPreload;
                }
            }
        }
        /// <summary>
        /// Runs once per position change or move. The ready check is a separate if, so a range that
        /// the ready handler re-arms is tested for entry again in the same pass. Entry tests with
        /// zero margin and exit tests with the stored margins, which gives the hysteresis band.
        /// Example: RangeMin (1,1) and RangeMax (0.5,0.5) on a 400x300 clip use 400x300 cells, and
        /// exit margins of 200 and 150.
        /// </summary>
        protected void UpdatePreloadStates()
        {
            Vector4 clipRect = GetListView().GetClipRect();
            foreach (PreloadRange current in _preloadRanges)
            {
                if ((current.CurrentState == ListItemProxy.PreloadRange.State.Preloaded) && (current.ReadyHandler != null) && current.ReadyHandler(this))
                {
                    current.CurrentState = ListItemProxy.PreloadRange.State.WaitPreload;
                }
                if (PreloadRange.State.WaitPreload == current.CurrentState)
                {
                    if (IsRangeVisible(current.RangeMin.x * clipRect.z, current.RangeMin.y * clipRect.w, 0f, 0f))
                    {
                        if (current.EnterHandler == null)
                        {
                            current.CurrentState = ListItemProxy.PreloadRange.State.Preloaded;
                        }
                        else if (current.EnterHandler(this))
                        {
                            current.CurrentState = ListItemProxy.PreloadRange.State.Preloaded;
                        }
                    }
                }
                else if ((ListItemProxy.PreloadRange.State.Preloaded == current.CurrentState) && !IsRangeVisible(current.RangeMin.x * clipRect.z, current.RangeMin.y * clipRect.w, current.RangeMax.x * clipRect.z, current.RangeMax.y * clipRect.w))
                {
                    if (current.ExitHandler == null)
                    {
                        current.CurrentState = ListItemProxy.PreloadRange.State.WaitPreload;
                    }
                    else if (current.ExitHandler(this))
                    {
                        current.CurrentState = ListItemProxy.PreloadRange.State.WaitPreload;
                    }
                }
            }
        }
        /// <summary>
        /// Copies only the list view, the prefab name and the data binding. Index, position, layout
        /// scale and preload ranges start at their defaults. The view must be set first because
        /// SetPrefabName does nothing while no list view is attached.
        /// </summary>
        public ListItemProxy Clone()
        {
            ListItemProxy proxy = CreateInstance();
            proxy.SetListView(_listView);
            proxy.SetPrefabName(_prefabName);
            proxy.SetItemData(_itemData);
            return proxy;
        }
        public bool IsEnabled()
        {
            return _enabled;
        }
        public void SetEnabled(bool enabled)
        {
            _enabled = enabled;
        }
        public int GetItemIndex()
        {
            return _itemIndex;
        }
        public void SetItemIndex(int index)
        {
            _itemIndex = index;
        }
        public void SetHandler(ItemMediator handler)
        {
            _handler = handler;
        }
        public ItemMediator GetHandler()
        {
            return _handler;
        }
        public bool IsHighlighted()
        {
            return _highlighted;
        }
        /// <summary>
        /// Re-renders the UI only when the highlight flag actually changes.
        /// </summary>
        public void SetHighlighted(bool highlighted)
        {
            if (_highlighted != highlighted)
            {
                _highlighted = highlighted;
                RefreshItemUI();
            }
        }
        public string GetPrefabName()
        {
            return _prefabName;
        }
        public UIListItemBase GetItemUI()
        {
            return _itemUI;
        }
        /// <summary>
        /// Clears the cached transform so it is re-read from the new UI. Passing null only detaches
        /// the UI and does not call DestroyItemUI or OnItemUIDetached. With a non-null UI, data is
        /// pushed before the hook runs, and scale and position are applied before the registry
        /// actions run.
        /// </summary>
        public void SetItemUI(UIListItemBase itemUI)
        {
            _itemUI = itemUI;
            _itemTransform = null;
            if (_itemUI != null)
            {
                _itemUI.UpdateItem(GetItemData());
                OnItemUIAttached(itemUI);
                ApplyItemScale();
                ApplyItemPosition();
    			global::ListItems.ListItemBindingRegistry.Instance().ApplyItemActions(this, itemUI);
            }
        }
        public ListItemData GetItemData()
        {
            return _itemData;
        }
        public Vector3 GetLayoutScale()
        {
            return _layoutScale;
        }
        /// <summary>
        /// Each scaled getter multiplies its unscaled value by the layout scale, component by
        /// component.
        /// </summary>
        public Vector3 GetScaledDynamicScale()
        {
            return new Vector3(GetDynamicScale().x * this._layoutScale.x, GetDynamicScale().y * this._layoutScale.y, GetDynamicScale().z * this._layoutScale.z);
        }
        public Vector3 GetScaledPrefabScale()
        {
            return new Vector3(GetPrefabScale().x * this._layoutScale.x, GetPrefabScale().y * this._layoutScale.y, GetPrefabScale().z * this._layoutScale.z);
        }
        public Vector3 GetScaledDynamicOffset()
        {
            return new Vector3(GetDynamicOffset().x * this._layoutScale.x, GetDynamicOffset().y * this._layoutScale.y, GetDynamicOffset().z * this._layoutScale.z);
        }
        public Vector3 GetScaledItemSize()
        {
            return new Vector3(GetItemSize().x * this._layoutScale.x, GetItemSize().y * this._layoutScale.y, GetItemSize().z * this._layoutScale.z);
        }
        public Vector3 GetScaledMotionFactor()
        {
            return new Vector3(GetMotionFactor().x * this._layoutScale.x, GetMotionFactor().y * this._layoutScale.y, GetMotionFactor().z * this._layoutScale.z);
        }
        public Vector3 GetScaledPivot()
        {
            return new Vector3(GetPivotOffset().x * this._layoutScale.x, GetPivotOffset().y * this._layoutScale.y, GetPivotOffset().z * this._layoutScale.z);
        }
        /// <summary>
        /// Along with the minimum scale, this feeds GetDynamicScale as minScale + scaleRange ×
        /// motionFactor.
        /// </summary>
        public void SetScaleRange(float x, float y, float z)
        {
            _scaleRange.Set(x, y, z);
        }
        public void SetMinScale(float x, float y, float z)
        {
            _minScale.Set(x, y, z);
        }
        /// <summary>
        /// Unlike ApplyItemScaleFactor, this neither recomputes the motion factor nor re-applies
        /// the scale to the UI.
        /// </summary>
        public void SetItemScale(float x, float y, float z)
        {
            _scaleFactor.Set(x, y, z);
        }
        public void SetMaxOffset(float x, float y, float z)
        {
            _maxOffset.x = x;
            _maxOffset.y = y;
            _maxOffset.z = z;
        }
        public void SetMinOffset(float x, float y, float z)
        {
            _minOffset.x = x;
            _minOffset.y = y;
            _minOffset.z = z;
        }
        /// <summary>
        /// Pushes the new layout scale to the attached UI immediately. The list view's layout pass
        /// calls this for every row.
        /// </summary>
        public void SetLayoutScale(float x, float y, float z)
        {
            this._layoutScale.Set(x, y, z);
            if ((Mathf.Abs(this._layoutScale.x - x) > 0.0001) || (Mathf.Abs(this._layoutScale.y - y) > 0.0001) || ((Mathf.Abs(this._layoutScale.z - z) > 0.0001)))
            {
                GetListView().Dirty = true;
            }
            ApplyItemScale();
        }
        /// <summary>
        /// Marks the list view dirty only when a component changes by more than 0.0001, so repeated
        /// identical sizes do not trigger re-layout. A list view must be attached.
        /// </summary>
        public void SetItemSize(float x, float y, float z)
        {
            if ((Mathf.Abs(this._itemSize.x - x) > 0.0001) || (Mathf.Abs(this._itemSize.y - y) > 0.0001) || ((Mathf.Abs(this._itemSize.z - z) > 0.0001)))
            {
                GetListView().Dirty = true;
            }
            this._itemSize.Set(x, y, z);
        }
        /// <summary>
        /// The pivot is added, scaled by the layout scale, to the placed position, so changing it
        /// re-applies the position.
        /// </summary>
        public void SetPivot(float x, float y, float z)
        {
            _pivot.Set(x, y, z);
            ApplyItemPosition();
        }
        /// <summary>
        /// Derives the motion factor as the scale factor times the prefab size. Example: prefab
        /// size (200,100,0) with factor (0.5,1,1) gives (100,100,0). With the default minimum scale
        /// of 0 and scale range of 1, GetDynamicScale then also returns (100,100,0).
        /// </summary>
        public void ApplyItemScaleFactor(float x, float y, float z)
        {
            _scaleFactor.Set(x, y, z);
            _motionFactor.Set(x * this._prefabSize.x, y * this._prefabSize.y, z * this._prefabSize.z);
            ApplyItemScale();
        }
        public Vector3 GetListPosition()
        {
            return _listPosition;
        }
        /// <summary>
        /// Stores the list-space position, marks it as set, moves the UI and re-evaluates the
        /// preload ranges, so enter and exit handlers can run from inside a layout pass.
        /// </summary>
        public void SetItemPosition(float x, float y, float z)
        {
            this._listPosition.x = x;
            this._listPosition.y = y;
            this._listPosition.z = z;
            this._positionSet = true;
            ApplyItemPosition();
            UpdatePreloadStates();
        }
        /// <summary>
        /// Only the first non-null view is kept; later calls, including repeated ones made when the
        /// mirror rows are synced, are ignored.
        /// </summary>
        public void SetListView(UIListView listView)
        {
            if (_listView == null)
            {
                _listView = listView;
            }
        }
        public UIListView GetListView()
        {
            return _listView;
        }
        public bool IsVisible()
        {
            return _visible;
        }
        /// <summary>
        /// A visibility change marks the list view dirty, because the layout passes skip hidden
        /// rows, and tells the bound data through ShowOnRow.
        /// </summary>
        public void SetVisible(bool visible)
        {
            if (_visible != visible)
            {
                if (_listView)
                {
                    _listView.Dirty = true;
                }
                _visible = visible;
                if (_itemData != null)
                {
                    _itemData.ShowOnRow(visible);
                }
            }
        }
        /// <summary>
        /// Unregisters from the previous data and then registers with the new data. Passing null
        /// data would throw on the AddProxy call.
        /// </summary>
        public void SetItemData(ListItemData itemData)
        {
            if (_itemData != null)
            {
                _itemData.RemoveProxy(this);
            }
            _itemData = itemData;
            _itemData.AddProxy(this);
            RefreshItemUI();
        }
        public void RefreshLayout()
        {
            ApplyItemPosition();
        }
        public void RefreshItemUI()
        {
            if (_itemData != null)
            {
                if (_itemUI != null)
                {
                    _itemUI.UpdateItem(_itemData);
                }
            }
        }
        /// <summary>
        /// Ignores an unchanged name and does nothing while no list view is attached. For a
        /// non-empty name, the motion factor must be reset first, because the pivot and item size
        /// are both derived from it. With default settings the item size becomes the prefab size
        /// times the scale factor, and the pivot becomes the minimum offset.
        /// </summary>
        public void SetPrefabName(string prefabName)
        {
            if (!(prefabName == _prefabName) && _listView != null)
            {
                ApplyPrefabName(prefabName);
                if (!string.IsNullOrEmpty(prefabName))
                {
                    ResetScaleFactor();
                    ResetPivot();
                    ResetItemSize();
                }
            }
        }
        /// <summary>
        /// Routes through the virtual hook so a subclass can intercept or defer the change; the
        /// base hook calls SetPrefabName.
        /// </summary>
        public void TrySetPrefabName(string prefabName)
        {
            if (!(prefabName == _prefabName) && _listView != null)
            {
                OnPrefabNameChanged(prefabName);
            }
        }
        /// <summary>
        /// Stores the name without the recalculation SetPrefabName does, and queues the row on the
        /// list view's dirty list. Requires an attached list view.
        /// </summary>
        public void ApplyPrefabName(string prefabName)
        {
            _prefabName = prefabName;
            _prefabSize = _listView.GetPrefabSize(_prefabName, _itemData);
            GetListView().AddDirtyItem(this);
        }
        /// <summary>
        /// The detach hook runs while the UI is still bound. The scale is reset to 1 before the UI
        /// goes back to the list view, so it does not carry this row's scale.
        /// </summary>
        protected void DestroyItemUI()
        {
            if (null != _itemUI)
            {
                OnItemUIDetached(_itemUI);
                _itemUI.Proxy = null;
                _itemUI.SetScale(1f, 1f, 1f);
                _listView.DestroyItemUI(_itemUI);
                _itemUI = null;
                _itemTransform = null;
            }
        }
        /// <summary>
        /// Does nothing if a UI is already attached. The new UI starts shown or hidden to match the
        /// list view and gets its data before scale and position are applied. The attach hook runs
        /// last, on a fully placed UI.
        /// </summary>
        protected void CreateItemUI()
        {
            if (null == _itemUI)
            {
                _itemUI = _listView.GenerateItemUI(_prefabName);
                if (_listView.Visible)
                {
                    _itemUI.Show(true);
                }
                else
                {
                    _itemUI.Show(false);
                }
                _itemUI.Proxy = this;
                _itemUI.UpdateItem(_itemData);
                ResetScaleFactor();
                ApplyItemPosition();
                ApplyItemScale();
                OnItemUIAttached(_itemUI);
            }
        }
        /// <summary>
        /// Shifts the transform directly without updating the stored list position, so the two
        /// differ until the next ApplyItemPosition.
        /// </summary>
        public void MoveItem(float deltaX, float deltaY)
        {
            if (_itemTransform)
            {
                _itemTransform.localPosition = new Vector3(_itemTransform.localPosition.x + deltaX, _itemTransform.localPosition.y + deltaY, this._itemTransform.localPosition.z);
            }
            OnLayoutChanged();
            this.UpdatePreloadStates();
        }
        /// <summary>
        /// Only acts on an active UI. It converts the list position into clip-panel space and
        /// offsets it by the pivot scaled by the layout scale. It also caches the transform for
        /// MoveItem and GetItemTransform.
        /// </summary>
        protected void ApplyItemPosition()
        {
            UIListView uIListView = _listView;
            if (_itemUI != null && uIListView != null && _itemUI.gameObject.activeSelf)
            {
                Vector3 vector = uIListView.ListSpaceToClipPanelSpaceTrans(this._listPosition);
                if (_itemTransform == null)
                {
                    _itemTransform = _itemUI.transform;
                }
                _itemUI.SetLeftTopPos(vector.x + this._layoutScale.x * GetPivotOffset().x, vector.y + this._layoutScale.y * GetPivotOffset().y, vector.z + this._layoutScale.z * GetPivotOffset().z);
            }
        }
        /// <summary>
        /// The applied scale is the layout scale times the scale factor, component by component.
        /// </summary>
        protected void ApplyItemScale()
        {
            UIListView uIListView = _listView;
            if (_itemUI != null && uIListView != null && _itemUI.gameObject.activeSelf)
            {
                if (_itemTransform == null)
                {
                    _itemTransform = _itemUI.transform;
                }
                _itemUI.SetScale(this._layoutScale.x * this._scaleFactor.x, this._layoutScale.y * this._scaleFactor.y, this._layoutScale.z * this._scaleFactor.z);
            }
        }
        protected virtual void OnPrefabNameChanged(string prefabName)
        {
            if (_listView != null)
            {
                SetPrefabName(prefabName);
            }
        }
        protected virtual void OnItemUIDetached(UIListItemBase itemUI)
        {
        }
        protected virtual void OnItemUIAttached(UIListItemBase itemUI)
        {
        }
        protected virtual void OnLayoutChanged()
        {
        }
        protected UIListItemBase GetCurrentItemUI()
        {
            return _itemUI;
        }
        protected Transform GetItemTransform()
        {
            if (_itemUI != null && _itemTransform == null)
            {
                _itemTransform = _itemUI.transform;
            }
            return _itemTransform;
        }
        /// <summary>
        /// Always builds a base ListItemProxy, so Clone on any row yields a base proxy.
        /// </summary>
        protected ListItemProxy CreateInstance()
        {
            return new ListItemProxy();
        }
        public Vector3 GetDynamicScale()
        {
            // minScale + scaleRange × motionFactor per axis. Example: minScale 10, range 0.5 and
            // motion 100 give 60.
            return new Vector3(this._minScale.x + this._scaleRange.x * this._motionFactor.x, this._minScale.y + this._scaleRange.y * this._motionFactor.y, this._minScale.z + this._scaleRange.z * this._motionFactor.z);
        }
        public Vector3 GetPrefabScale()
        {
            return new Vector3(this._prefabSize.x * this._scaleFactor.x, this._prefabSize.y * this._scaleFactor.y, this._prefabSize.z * this._scaleFactor.z);
        }
        public Vector3 GetDynamicOffset()
        {
            // minOffset + maxOffset × motionFactor per axis; ResetPivot uses the result as the
            // pivot.
            return new Vector3(this._minOffset.x + this._maxOffset.x * this._motionFactor.x, this._minOffset.y + this._maxOffset.y * this._motionFactor.y, this._minOffset.z + this._maxOffset.z * this._motionFactor.z);
        }
        public Vector3 GetItemSize()
        {
            return this._itemSize;
        }
        public Vector3 GetPivotOffset()
        {
            return this._pivot;
        }
        public Vector3 GetMotionFactor()
        {
            return this._motionFactor;
        }
        /// <summary>
        /// Re-applies the current scale factor so that the motion factor is recomputed from the
        /// latest prefab size.
        /// </summary>
        private void ResetScaleFactor()
        {
            Vector3 scaleMul = _scaleFactor;
            ApplyItemScaleFactor(scaleMul.x, scaleMul.y, scaleMul.z);
        }
        private void ResetPivot()
        {
            Vector3 screenTopLeft = GetDynamicOffset();
            SetPivot(screenTopLeft.x, screenTopLeft.y, screenTopLeft.z);
        }
        private void ResetItemSize()
        {

            Vector3 extPosOffset = GetDynamicScale();
            SetItemSize(extPosOffset.x, extPosOffset.y, extPosOffset.z);
        }
        public bool IsPositionSet()
        {
            return _positionSet;
        }

        // The rows call the same members under these names.
        public ListItemData Data { get { return _itemData; } }
        public ListItemData data { get { return _itemData; } }
        public ListItemData ListData { get { return _itemData; } }
        public UIListItemBase listItem { get { return _itemUI; } }
        public int Index { get { return _itemIndex; } }
        public bool Selected { get { return IsHighlighted(); } set { SetHighlighted(value); } }
        public string PrefabName { get { return _prefabName; } set { SetPrefabName(value); } }
        public ListItemData GetData() { return _itemData; }
        public ListItemData GetInfo() { return _itemData; }
        public int GetIndex() { return _itemIndex; }
        public int PosIndex() { return _itemIndex; }
        public bool IsSelect() { return IsHighlighted(); }
        public void SetSelect(bool selected) { SetHighlighted(selected); }
        public void RefreshContent() { RefreshItemUI(); }
        public void RefreshItemSelf() { RefreshItemUI(); }

        /// <summary>
        /// 1 for the first row.
        /// </summary>
        public int GetRank()
        {
            return _itemIndex + 1;
        }
    }
}
