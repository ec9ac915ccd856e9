using UnityEngine;
using System.Collections.Generic;
using DanceGame;
using Gameplay;
/*****************************************************
 * 
 * MBDlgBase
 * 
 * dialog base for all things :)
 * **************************************************/
public class MBDlgBase : MonoBehaviour
{
    #region dlg animation data

    //present tweener call animation effect
    private UITweener _currentTweener = null;

    //for position of dialog animations
    private Transform _cachedTransform = null;

    //cache dlg position
    //this function is used for calculating dialog position when use relative dialog
    private Vector3 _positionShouldBe = Vector3.zero;

    //inited position of dialog
    private bool _positionBeInited = false;

    /// <summary>
    /// UIXYAnchor component on dialog gameobject
    /// </summary>
    private UIXYAnchor _cachedAnchor = null;

    //tweener animation and corresponded UIXYAnchor
    private Dictionary<UITweener, UIXYAnchor> _tweenerAnchor = new Dictionary<UITweener, UIXYAnchor>();

    //value structure for cache Transform component value
    private class TransformSnapshot
    {
        public Vector3 SavedScale = Vector3.zero;
        public Vector3 SavedRotation = Vector3.zero;
        public Vector3 SavedPosition = Vector3.zero;

        public void Capture(Transform trans)
        {
            SavedScale = trans.localScale;
            SavedRotation = trans.localRotation.eulerAngles;
            SavedPosition = trans.localPosition;
        }

        public void Restore(Transform trans)
        {
            // Only scale and rotation are restored; the saved position is kept for _GetPosShouldBe
            // and _PositionShouldBe, and the position is left to the tween or anchor.
            trans.localScale = SavedScale;
            trans.localRotation = Quaternion.Euler(SavedRotation);
        }
    };

    //tweener and corresponded Transform
    private Dictionary<UITweener, TransformSnapshot> _tweenerTransform = new Dictionary<UITweener, TransformSnapshot>();

    //stored current Transform value of this dialog
    private TransformSnapshot _defaultParam = new TransformSnapshot();


    ///funcitons for animations

    /// <summary>
    /// init animation data
    /// </summary>
    private void _InitAnimation()
    {
        if (Param.ShowTweener != null)
        {
            _FindAnimationAnchors(Param.ShowTweener);
        }
        if (Param.HideTweener != null)
        {
            _FindAnimationAnchors(Param.HideTweener);
        }
    }

    /// <summary>
    /// find UIXYAnchor components of animation
    /// </summary>
    /// <param name="tweener"></param>
    private void _FindAnimationAnchors(UITweener tweener)
    {
        UIXYAnchor anchor = tweener.gameObject.GetComponent<UIXYAnchor>();
        if (anchor != null && (_tweenerAnchor.ContainsKey(tweener) == false))
        {
            _tweenerAnchor.Add(tweener, anchor);
        }

        // TweenGroup children can carry their own anchors, so the search recurses; a nested group
        // is walked the same way.
        if (tweener is TweenGroup)
        {
            TweenGroup group = tweener as TweenGroup;
            for (int i = 0; i < group.tweeners.Length; i++)
            {
                _FindAnimationAnchors(group.tweeners[i]);
            }
        }
    }

    //when play hide tweener
    private bool _PlayHideTweener()
    {
        // The skip flag is one-shot: it is cleared here so the next hide animates again, and the
        // dialog is hidden at once through the normal finish callback.
        if (NoTweenerThisTime)
        {
            NoTweenerThisTime = false;
            _OnHideTweenerOver(null);
            return false;
        }
        if (_IsTweenering())
        {
            // A hide already in flight keeps running; returning false tells the caller no new
            // animation was started.
            if (_IsCurrentTweenerHide())
            {
                //exit func since it's already playing exit animation
                return false;
            }
            else
            {
                //play exit animation finally
                _currentTweener.onFinished = _OnHideTweenerOver;
                // Play(true) means forward, so a tween now reversed flips to forward and a forward
                // one flips to reverse.
                _currentTweener.Play(_currentTweener.direction == PlayDirection.Reverse);
            }
        }
        else
        {
            UITweener realShow = _GetTweenerOrReplacement(true);
            if (realShow != null)
            {
                // The show tween is sampled at its end so the hide begins from the fully shown
                // pose even if the show never ran.
                realShow.Sample(1f, false);
            }
            _currentTweener = _GetTweenerOrReplacement(false);
            if (_currentTweener == null)
            {
                // With neither tweener set, hiding completes at once and false reports that
                // nothing is animating.
                _OnHideTweenerOver(null);
                return false;
            }
            _currentTweener.enabled = true;
            _currentTweener.onFinished = _OnHideTweenerOver;
        }
        return true;
    }

    //play show tweener
    private void _PlayShowTweener()
    {
        // The object must be active before any tween can tick, so activation comes before the
        // tween checks.
        if (gameObject.activeSelf == false)
        {
            DoShowDialog(true);
            NGUITools.SetActiveSelf(gameObject, true);
        }
        if (NoTweenerThisTime)
        {
            NoTweenerThisTime = false;
            _OnShowTweenerOver(null);
            return;
        }
        if (_IsTweenering())
        {
            //skip for if is already play show animation

            //play show animation
            if (_IsCurrentTweenerHide())
            {
                _currentTweener.onFinished = _OnShowTweenerOver;
                _currentTweener.Play(_currentTweener.direction == PlayDirection.Reverse);
            }
        }
        else
        {
            UITweener realHide = _GetTweenerOrReplacement(false);
            if (realHide != null)
            {
                // The hide tween is sampled at its start, then scale and rotation are put back
                // from the snapshot taken in StartOnce, so a half-played earlier hide leaves no
                // leftover scale or rotation.
                realHide.Sample(0f, false);
                _defaultParam.Restore(_CachedTransform);
            }
            _currentTweener = _GetTweenerOrReplacement(true);
            if (_currentTweener != null)
            {
                _currentTweener.enabled = true;
                _currentTweener.onFinished = _OnShowTweenerOver;
            }
            else
            {
                _OnShowTweenerOver(null);
            }
        }

    }

    //deal with things when hide animation is over
    private void _OnHideTweenerOver(UITweener tweener)
    {
        // DoShowDialog(false) also drops _currentTweener, so IsShow no longer sees a running hide.
        DoShowDialog(false);
        NGUITools.SetActiveSelf(gameObject, false);

        // OnHide is a static delegate called without a null check, so a handler must be registered
        // before any dialog finishes hiding.
        OnHide(this);

        // A null tweener means the hide finished without animating and there is no callback to
        // clear.
        if (tweener != null)
        {
            // The callback is cleared so a later Play on the same tweener does not hide the dialog
            // again.
            tweener.onFinished = null;
        }
    }

    //deal with things when show animation is over
    private void _OnShowTweenerOver(UITweener tweener)
    {
        if (tweener != null)
        {
            tweener.onFinished = null;

            UIXYAnchor anchor = null;
            TransformSnapshot transValue = null;
            _tweenerAnchor.TryGetValue(tweener, out anchor);
            _tweenerTransform.TryGetValue(tweener, out transValue);

            if (transValue != null)
            {
                // The snapshot holds the values from before the tween ran, so restoring it undoes
                // any scale or rotation the tween left behind.
                transValue.Restore(_CachedTransform);
            }

            if (anchor != null)
            {
                // The anchor works out its screen position again, which drops whatever offset the
                // tween left on it.
                anchor.ResetPosition();
            }
        }

        if (Param.ShowTweener != null)
        {
            // Sampling the show tween at its end fixes the final pose, even when the show was
            // skipped or ended early.
            Param.ShowTweener.Sample(1f, true);
        }
    }

    //setup tweener when play, change from/to value of tweener
    private void _SetUITweener(UITweener tweener, bool isShowTweener)
    {
        UIXYAnchor anchor = null;
        _tweenerAnchor.TryGetValue(tweener, out anchor);



        // Only position tweens are adjusted, since they are the only ones that depend on where the
        // dialog is anchored.
        if (tweener is TweenPosition)
        {
            TweenPosition position = tweener as TweenPosition;
            if (isShowTweener)
            {
                Vector3 pos;
                if (_GetPosShouldBe(position, out pos))
                {
                    // On show the tween ends at the resolved resting spot; on hide (below) it
                    // starts there, so both animate around the real layout position.
                    position.to = pos;
                }
                if (position.transform == _CachedTransform)
                {
                    // Z is pinned to the dialog's current depth on both ends so the tween cannot
                    // undo the depth set by SetFarPlaneZ.
                    position.to.z = _CachedTransform.localPosition.z;
                    position.from.z = _CachedTransform.localPosition.z;
                }
            }
            else
            {
                Vector3 pos;
                if (_GetPosShouldBe(position, out pos))
                {
                    position.from = pos;
                }
                if (position.transform == _CachedTransform)
                {
                    position.to.z = _CachedTransform.localPosition.z;
                    position.from.z = _CachedTransform.localPosition.z;
                }
            }
        }
        else if (tweener is TweenGroup)
        {
            TweenGroup group = tweener as TweenGroup;
            for (int i = 0; i < group.tweeners.Length; i++)
            {
                _SetUITweener(group.tweeners[i], isShowTweener);
            }
        }
    }

    //check if tweener is playing exit animation
    private bool _IsCurrentTweenerHide()
    {
        // The finish callback marks the direction: a tween running with _OnHideTweenerOver
        // attached counts as a hide. Delegate equality compares target and method, so a new
        // delegate matches the stored one.
        return (_currentTweener != null) && _currentTweener.enabled == true && _currentTweener.onFinished == new UITweener.OnFinished(_OnHideTweenerOver);
    }

    //check if dlg wether has a running tweener
    private bool _IsTweenering()
    {
        return (_currentTweener != null) && (_currentTweener.enabled == true);
    }

    //get UITweener reference and reset values to orignal ones
    /// <summary>
    /// a missing tweener is replaced by the other one played backwards
    /// </summary>
    /// <param name="showTweener">true for call ShowTweener, false for hide one</param>
    /// <returns></returns>
    private UITweener _GetTweenerOrReplacement(bool showTweener)
    {
        // Each tweener can stand in for the other: with no HideTweener, the show tween played
        // backwards acts as the hide, and the reverse for show.
        UITweener returnValue = null;
        bool forward = true;
        if (showTweener == false)
        {
            if (Param.HideTweener != null)
            {
                returnValue = Param.HideTweener;
            }
            else if (Param.ShowTweener != null)
            {
                returnValue = Param.ShowTweener;
                forward = false;
            }
        }
        else
        {
            if (Param.ShowTweener != null)
            {
                returnValue = Param.ShowTweener;
            }
            else if (Param.HideTweener != null)
            {
                returnValue = Param.HideTweener;
                forward = false;
            }
        }

        if (returnValue != null)
        {
            // showTweener == forward is true when the clip ends in the shown pose, such as the
            // show tween forward or the hide tween backward, so position endpoints go to "to" or
            // "from" to match.
            _SetUITweener(returnValue, showTweener == forward);
            // Play, Reset, Play puts the tween at the start of the chosen direction; it is then
            // disabled so it does not run until the caller enables it.
            returnValue.Play(forward);
            returnValue.Reset();
            returnValue.Play(forward);
            returnValue.enabled = false;
        }

        return returnValue;
    }

    /// <summary>
    /// for culture plans, end current animation instantly
    /// </summary>
    public void EndCurrentAnimation()
    {
        if (_currentTweener != null)
        {
            // The tween is stopped before its callback runs so the callback sees it as no longer
            // running.
            _currentTweener.enabled = false;
            if (_currentTweener.onFinished != null)
            {
                // Calling the finish callback by hand gives the same final state a natural end
                // would.
                _currentTweener.onFinished(_currentTweener);
            }
        }
    }

    /// <summary>
    /// get position dialog should locate in the end of animation
    /// </summary>
    /// <param name="tweener"></param>
    /// <param name="pos"></param>
    /// <returns>true on success</returns>
    private bool _GetPosShouldBe(UITweener tweener, out Vector3 pos)
    {
        UIXYAnchor anchor = null;
        TransformSnapshot transValue = null;
        _tweenerAnchor.TryGetValue(tweener, out anchor);
        _tweenerTransform.TryGetValue(tweener, out transValue);

        if (anchor != null)
        {
            // The anchor's screen position is mapped into the parent's local space so it can be
            // used as a localPosition tween endpoint. transform.parent must not be null here.
            pos = tweener.transform.parent.InverseTransformPoint(anchor.GetDecentPosition());
        }
        else if (transValue != null)
        {
            // Without an anchor, the position saved in the snapshot is the resting spot.
            pos = transValue.SavedPosition;
        }
        else
        {
            pos = Vector3.zero;
            return false;
        }
        return true;
    }

    /// <summary>
    /// boolean to skip tweener animation this time
    /// </summary>
    public bool NoTweenerThisTime
    {
        get;
        set;
    }

    //Transform component cache
    private Transform _CachedTransform
    {
        get
        {
            if (_cachedTransform == null)
            {
                _cachedTransform = transform;
            }
            return _cachedTransform;
        }
    }

    //position dialog should locate
    private Vector3 _PositionShouldBe
    {
        get
        {
            // The anchor position is resolved only once; every later read falls back to the
            // snapshot position.
            if (_positionBeInited == false && CachedAnchor != null)
            {
                _positionShouldBe = transform.parent.InverseTransformPoint(CachedAnchor.GetDecentPosition());
                _positionBeInited = true;
            }
            else
            {
                _positionShouldBe = _defaultParam.SavedPosition;
            }
            return _positionShouldBe;
        }
    }


    /// <summary>
    /// UIXYAnchor cache for animation
    /// </summary>
    public UIXYAnchor CachedAnchor
    {
        get
        {
            if (_cachedAnchor == null)
            {
                _cachedAnchor = gameObject.GetComponent<UIXYAnchor>();
            }
            return _cachedAnchor;
        }
    }

    #endregion


    #region dlg infomation exposured to other scripts

    /// <summary>
    /// find dialog item with specified name and return its component of type T
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name">item name, can find sub item using name format 
    /// "parentname/childname"
    /// </param>
    /// <returns></returns>
    public T GetDlgItem<T>(string name) where T : MonoBehaviour
    {
        GameObject item = GetDlgItem(name);
        if (item != null)
        {
            return item.GetComponent<T>();
        }
        return null;
    }

    //fake sprite is a sprite object that will do nothing when using SetItemIcon
    //this object only has one instance, and marked as never destroy
    private static UISprite fakeSprite = null;
    private UISprite GetFakeSprite()
    {
        // A single hidden, zero-scaled sprite is kept across scene loads and shared by all
        // dialogs.
        if (fakeSprite == null)
        {
            GameObject sprite = new GameObject("fakeSprite");
            MonoBehaviour.DontDestroyOnLoad(sprite);
            fakeSprite = sprite.AddComponent<UISprite>();
            sprite.transform.localScale = new Vector3(0, 0, 0);
            sprite.SetActive(false);
        }
        return fakeSprite;
    }

    /// <summary>
    /// Get UIEventListener instance of dialog item
    /// </summary>
    /// <param name="name">item name, name format is "parent/child".
    /// for example: create_btn/Button_press
    /// </param>
    /// <returns></returns>
    public UIEventListener GetEventHandler(string name)
    {
        GameObject go = GetDlgItem(name);
        if (go != null)
        {
            return UIEventListener.Get(go);
        }
        else
        {
            // With no item of that name, the listener goes on the dialog root, so callers always
            // get a non-null listener.
            return UIEventListener.Get(gameObject);
        }
    }

    /// <summary>
    /// get item in dialog by its name, item name can be a formart "parent/child
    /// if direct child cannot be found in dialog, script will find sub item of
    /// UICtrlGroup gameobject
    /// </summary>
    /// <param name="name">item name, should be the gameobject name in editor
    /// format like "Base_sprite" or "parent/child"</param>
    /// <returns></returns>
    public GameObject GetDlgItem(string name)
    {
        // Only the first '/' splits: "a/b/c" looks up group "a" and passes "b/c" to it. A leading
        // '/' (pos 0) skips the split and the whole name is looked up as it is.
        int pos = name.IndexOf('/');
        if (pos > 0)
        {
            // indexer
            UICtrlGroup ctrlgroup = GetDlgItem<UICtrlGroup>(name.Substring(0, pos));
            if (ctrlgroup == null)
                return null;
            return ctrlgroup.Get(name.Substring(pos + 1));
        }

        GameObject result = null;
        // A name not in the table gives null; the table stays empty until StartOnce runs.
        __ctrlTable.TryGetValue(name, out result);
        return result;
    }

    /// <summary>
    /// show or hide dialog item
    /// </summary>
    /// <param name="name">item name</param>
    /// <param name="isShow">true for show</param>
    public void ShowItem(string name, bool isShow)
    {
        GameObject go = GetDlgItem(name);
        if (go == null)
        {
            return;
        }
        NGUITools.SetActive(go, isShow);
    }

    /// <summary>
    /// check if a dialog item is visible
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public bool IsItemShow(string name)
    {
        GameObject go = GetDlgItem(name);
        if (go == null)
        {
            return false;
        }
        return go.activeSelf;
    }

    #endregion

    #region ctrl table for dialog item

    //ctrl table for all widgets in dialog
    private Dictionary<string, GameObject> __ctrlTable = new Dictionary<string, GameObject>();

    //called before starting, load components into table
    void _LoadCtrlTable()
    {
        __ctrlTable.Clear();
        _RegisterCtrlSet(gameObject);
    }

    //find and cache widgets obj in root
    private void _RegisterCtrlSet(GameObject root)
    {
        List<KeyValuePair<System.Type, GameObject>> controls = DialogControlScanner.GetComponentsInChildren(root);
        foreach (KeyValuePair<System.Type, GameObject> ctrl in controls)
        {
            // The first control with a given name wins and later ones with the same name are
            // ignored, so names should be unique within a dialog.
            if (!__ctrlTable.ContainsKey(ctrl.Value.name))
            {
                __ctrlTable.Add(ctrl.Value.name, ctrl.Value);
                if (ctrl.Key == typeof(UICtrlGroup))
                {
                    UICtrlGroup group = ctrl.Value.GetComponent<UICtrlGroup>();
                    // Each control group is set up with the dialog's name when it is first
                    // registered.
                    group.Init(Name);
                }
            }
        }
    }
    #endregion

    #region events with dlgbasse, dealing with event, do something, check return value

    public enum ModalType
    {
        None = 0,
        Black = 1,
        Transparent = 2
    };

    public ModalType DlgModalType = ModalType.Black;

    public virtual void OnClickModalPanel()
    {
        // Clicks on the dimmed panel close the dialog only when this flag is set; it is off by
        // default.
        if (ClickModalPanelToClose)
        {
            Show(false);
        }
    }

    public bool ClickModalPanelToClose = false;
    private GameObject __modalPanel = null;
    public delegate void DialogEventDelegate(MBDlgBase sender);
    public DialogEventDelegate EventDialogShow;
    public DialogEventDelegate EventDialogHide;
    public static DialogEventDelegate OnShow;
    public static DialogEventDelegate OnHide;
    //the object hide , but it is not fully hide for animation play
    //so , set the __modalpanel to null , when hide ,because it will not use anymore
    public static DialogEventDelegate OnHideLogic;
    public static DialogEventDelegate OnReleaseDlg;

    #endregion

    #region menu stack for dlg

    public delegate bool BackButtonDelegate(MBDlgBase sender, params object[] param);
    public BackButtonDelegate EventBackButton;
    private bool _recieveBackButtonMessage = true;

    /// <summary>
    /// boolean to notify UI core whether dlg wants to take BackButton event
    /// </summary>
    public bool RecieveBackButtonMessage
    {
        get
        {
            return _recieveBackButtonMessage;
        }
        set
        {
            _recieveBackButtonMessage = value;
        }
    }

    /// <summary>
    /// Back Button handler. core function should invoke this function directly
    /// </summary>
    /// <returns>if this dlg has handled Back Button event, true returned, or false. 
    /// return false will notify that previous dialog menu should show up
    /// </returns>
    public bool BackButtonHandler()
    {
        // When this dialog opts out, false is returned and the back press falls through to the
        // previous dialog.
        if (RecieveBackButtonMessage == false)
        {
            return false;
        }
        if (EventBackButton != null)
        {
            // A subscribed handler fully replaces the default behavior of closing the dialog.
            return EventBackButton(this);
        }
        else
        {
            return OnBackButton();
        }
    }
    protected virtual bool OnBackButton()
    {
        Show(false);
        return true;
    }
    #endregion

    #region dlg modal block area

    public void DoModal()
    {
        // The modal panel is created only once per showing; hiding releases it and sets the field
        // back to null, so the next DoModal makes a fresh one.
        if (__modalPanel == null)
        {
            __modalPanel = DialogManager.Instance().AcquireModalPanel(Name, DlgModalType);
            UIModalPanel modalpanel = __modalPanel.GetComponent<UIModalPanel>();
            if (modalpanel != null)
            {
                modalpanel.Parent = this;
            }

        }
        // A modal dialog always takes the back button, even in a zone where it is off by default.
        RecieveBackButtonMessage = true;
        Show(true);
    }

    public bool IsModal()
    {
        return (__modalPanel != null);
    }

    private void _OnHideModal()
    {
        if (__modalPanel != null)
        {
            DialogManager.Instance().ReleaseModalPanel(Name, __modalPanel);
        }
    }
    private void _OnShowModal()
    {
        if (__modalPanel != null)
        {
            __modalPanel.SetActiveDeeply(true);
        }
    }

    private void _OnSetZModal(float z)
    {
        if (__modalPanel != null)
        {
            // Only depth changes; the panel keeps its x and y.
            __modalPanel.transform.position =
                new Vector3(__modalPanel.transform.position.x, __modalPanel.transform.position.y, z);
        }
    }
    #endregion

    #region dlg tracking aid

    public static MBDlgBase Find(Transform trans)
    {
        while (trans != null)
        {
            MBDlgBase dlg = trans.GetComponent<MBDlgBase>();
            if (dlg != null)
            {
                return dlg;
            }
            trans = trans.parent;
        }
        return null;
    }

    public void SetFarPlaneZ(float z)
    {
        transform.position = new Vector3(
            transform.position.x, transform.position.y, z + __rootZ);
        ZValue = z;
        _OnSetZModal(z);
    }


    private float __thickness = 0f;
    private float __rootZ = 0f;
    public float Thickness
    {
        get
        {
            return __thickness;
        }
        private set
        {
            __thickness = value;
        }
    }
    public float ZValue
    {
        get;
        private set;
    }

    private void RefreshThickness()
    {
        // The min and max start far outside any real depth so the first transform visited sets
        // both.
        float minZ = 1e+11f;
        float maxZ = -1e+10f;
        GetMinMax(gameObject.transform, ref minZ, ref maxZ);
        minZ -= 0.0001f;
        // The padding makes the thickness nonzero for a flat dialog. For example, with children at
        // z 0 to 2 and a ZPrecision of 0.01, the thickness is 2.0102.
        maxZ += 0.0001f + DialogManager.ZPrecision;
        __thickness = maxZ - minZ;
        float z = transform.position.z;
        __rootZ = z - maxZ;
    }
    private void GetMinMax(Transform trans, ref float min, ref float max)
    {
        // A transform marked NoEffectOnZOrder is left out along with its whole subtree.
        if (trans.GetComponent<NoEffectOnZOrder>() != null)
            return;
        if (trans.position.z > max)
        {
            max = trans.position.z;
        }
        if (trans.position.z < min)
        {
            min = trans.position.z;
        }
        foreach (Transform t in trans)
        {
            GetMinMax(t, ref min, ref max);
        }
    }
    #endregion

    #region interface for outer core component control dialog visible status
    
    /// <summary>
    /// force dialog locate on a position
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void SetWindowPos(float x, float y)
    {
        this.transform.localPosition = new Vector3(x, y, this.transform.localPosition.z);
    }

    /// <summary>
    /// called by core to determine visible of dlg
    /// </summary>
    /// <returns></returns>
    public bool IsShow()
    {
        return gameObject.activeSelf && !_IsCurrentTweenerHide();
    }

    /// <summary>
    /// called by core to determine visible of dlg
    /// </summary>
    /// <param name="isShow">
    /// if true, dialog is required to show up
    /// if false, dialog is required to hide
    /// </param>
    public void Show(bool isShow)
    {
        // Calls that come before StartOnce are dropped without notice.
        if (IsReady == false)
        {
            return;
        }
        //if this dlg is hide , no need to invoke the hide code
        if (isShow == false && gameObject.activeSelf == false)
        {
            return;
        }

        // Showing under an inactive parent is refused, because the dialog could not tick or be
        // seen.
        if (isShow && !gameObject.transform.parent.gameObject.activeInHierarchy)
        {
            return;
        }
        // The animation runs only on a real change, but the modal and static events below still
        // fire on every call.
        bool changeShow = (IsShow() != isShow);
        if (changeShow)
        {
            if (isShow)
            {
                _PlayShowTweener();
            }
            else
            {
                _PlayHideTweener();
            }
        }

        if (isShow)
        {
            this._OnShowModal();

            OnShow(this);

        }
        else
        {
            this._OnHideModal();

            // OnHideLogic fires right away, even while a hide animation is still playing, and the
            // modal reference is dropped here because the dialog no longer uses it. Like OnShow,
            // this delegate is called without a null check.
            OnHideLogic(this);

            __modalPanel = null;
        }

        // A show or hide that did not take effect, such as a hide skipped into a show, stops here
        // so the guide and instance events do not fire.
        if (IsShow() != isShow)
        {
            return;
        }
        if (isShow)
        {
            // player guide
            if (WorldBase.Current() != null && WorldBase.Current().WorldType() != Metadata.WorldType.LoginWorld && PlayerGuideManager.Instance() != null)
            {
                // The guide event key is "Open" followed by the parent's name and the dialog's
                // name, with no separator between them.
                PlayerGuideManager.Instance().TryTriggerEvent("Open" + this.transform.parent.name + Name);
            }

            OnShowDialog();

            // OnShowDialog may change visibility itself, so the instance event fires only if the
            // state still matches.
            if (IsShow() == isShow)
            {
                if (EventDialogShow != null)
                {
                    EventDialogShow(this);
                }
            }
        }
        else
        {
            // player guide
            if (WorldBase.Current() != null && WorldBase.Current().WorldType() != Metadata.WorldType.LoginWorld && PlayerGuideManager.Instance() != null)
            {
                PlayerGuideManager.Instance().TryTriggerEvent("Close" + this.transform.parent.name + Name);
            }

            OnHideDialog();

            if (IsShow() == isShow)
            {
                if (EventDialogHide != null)
                {
                    EventDialogHide(this);
                }
            }
        }
    }

    /// <summary>
    /// called when core need to delete dialog from the tree
    /// </summary>
    public void Release()
    {
        if (gameObject.activeSelf)
        {
            // The dialog is hidden first so the hide events and modal release happen before the
            // release notices go out.
            Show(false);
        }
        OnReleaseDlg(this);
        OnRelease();
        // The component is disabled rather than destroyed, since delegates may still call into it.
        enabled = false;// set me diable. for I may call with delegate
    }

    #endregion

    #region inner functions for core


    void Awake()
    {
        // Param must be set first: Name, the zone check and OnPreInit all read it, and a missing
        // MBDialog throws here.
        Param = gameObject.GetComponent<MBDialog>();

        if (Param.zorder == MBDialog.DialogZone.Back)
        {
            RecieveBackButtonMessage = false;
        }

        gameObject.AddComponent<DynamicDestroyMonitor>();
        Transform tf = transform.parent;
        // The closest MBRootBase among the ancestors becomes Root.
        while (Root == null && tf != null)
        {
            Root = tf.GetComponent<MBRootBase>();
            tf = tf.parent;
        }
        OnPreInit();

        RefreshThickness();
    }
    /// <summary>
    /// init function called when I am started first time
    /// </summary>
    public void StartOnce()
    {
        _LoadCtrlTable();
        // The snapshot is taken before the dialog is deactivated and animated, so it records the
        // resting layout.
        _defaultParam.Capture(transform);
        // If both Button_cancel and Button_close exist, each gets its own close handler.
        if (GetDlgItem("Button_cancel"))
        {
            GetEventHandler("Button_cancel").onClick += delegate(GameObject go)
            {
                Show(false);
            };
        }
        if (GetDlgItem("Button_close"))
        {
            GetEventHandler("Button_close").onClick += delegate(GameObject go)
            {
                Show(false);
            };
        }
        
        OnPostInit();

        if (gameObject.GetComponent<UIXYAnchor>() != null)
        {
            gameObject.GetComponent<UIXYAnchor>().uiCamera = DialogManager.Instance().UiCamera;
        }

        // IsReady is set before deactivating so that any Show call made during deactivation is not
        // dropped.
        IsReady = true;
        if(gameObject.activeSelf)
            NGUITools.SetActiveSelf(gameObject, false);

        // Anchors are collected after OnPostInit, so a subclass may assign tweeners there.
        _InitAnimation();

        //each dialog is registered to DialogManager no matter which geometry root it belong to
        DialogManager.Instance().CacheComponent(this);
    }

    /// <summary>
    /// render on and off
    /// </summary>
    /// <param name="bShow"></param>
    protected void DoShowDialog(bool bShow)
    {
        // Hiding stops the current tween and detaches its callback so a late finish cannot show or
        // hide the dialog again.
        if (bShow == false && _currentTweener != null)
        {
            _currentTweener.enabled = false;
            _currentTweener.onFinished = null;
            _currentTweener = null;
        }
        NGUITools.SetActiveSelf(gameObject, bShow);
    }

    #endregion

    #region virtual functions for complex dialog

    /// <summary>
    /// called in Awake function, when component Param has been set
    /// </summary>
    protected virtual void OnPreInit()
    {
    }
    /// <summary>
    /// called after Dialog component has loaded all children
    /// </summary>
    protected virtual void OnPostInit()
    {
    }

    /// <summary>
    /// called when this dialog is opened
    /// </summary>
    protected virtual void OnShowDialog()
    {
    }
    protected virtual void OnHideDialog()
    {
    }

    protected virtual void OnTick()
    {
    }
    protected virtual void OnRelease()
    {
    }
    #endregion


    #region properties for outside access this dialog

    /// <summary>
    /// this component contains all info about Dialog
    /// </summary>
    public MBDialog Param
    {
        get
        {
            return __param;
        }
        set
        {
            __param = value;
        }
    }
    /// <summary>
    /// name of Param component
    /// </summary>
    public string Name
    {
        get
        {
            if (__param == null)
            {
                return string.Empty;
            }
            return __param.Name;
        }
    }
    /// <summary>
    /// whether dlg has been ready
    /// </summary>
    public bool IsReady
    {
        get
        {
            return __isReady;
        }
        private set
        {
            __isReady = value;
        }
    }
    /// <summary>
    /// dialogs attaching on this one, used under Tollgate dlg
    /// </summary>
    public MBDlgBase __parentDlg
    {
        get;
        set;
    }

    /// <summary>
    /// pointer to UIRoot this dlg belong
    /// </summary>
    public MBRootBase Root
    {
        get;
        set;
    }
    #endregion


    #region dialog inner data

    /// <summary>
    /// pointer to Dialog component instance
    /// </summary>
    private MBDialog __param;

    /// <summary>
    /// record whether dlg has been ready
    /// </summary>
    private bool __isReady = false;

    /// <summary>
    /// whether this dlg wants to trigger active player guide when its showing up
    /// </summary>
    public bool WillActivePlayerGuide = true;

    #endregion

    #region logic dialog show and hide

    //logic dialog status
    //key is name, value is visible status of dialog
    private Dictionary<int, bool> __ctrlVisibleTable = new Dictionary<int, bool>();
    public enum ToggleState
    {
        Off = 0,
        On = 1,
    };
    #endregion
}
