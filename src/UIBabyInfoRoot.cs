/*
 * Drives the baby information screen and its list rows. UIBabyInfoRoot creates its dialogs in
 * OnPreInit, then in OnPostInit looks up widgets inside them, binds BabyInfoController and fills a
 * list view with one row per baby, chosen by growth stage, plus an optional start-breeding row.
 * Selecting a row either requests that baby's data from the server or shows a player preview
 * model. Replies come back through the refresh methods, which use the controller's
 * PendingSelectIndex to drop results for a row that is no longer selected. The row classes reach
 * the root through Parent.Controller, which OnPostInit sets to the root, to open modal dialogs.
 * They send change or purchase requests only after a confirmation popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANRAREL;
using DanceGame;
using ActivityControllers;
using ListItems;
using Gameplay;
using App.Layout;
using Array = System.Array;
using Obj = UnityEngine.Object;

public class UIBabyInfoRoot : MBRootBase
{
    // baby demo Player
    private CharacterPresenter _demoPlayer;
    /// <summary>
    /// Static picture shown in place of a 3D model while the selected baby is in the pregnancy
    /// stage.
    /// </summary>
    private UISprite _spriteDemoBabyBreeding;
    private GameObject _goBornEffect;

    private UIImageButton _btLeft;
    private UIImageButton _btRight;
    /// <summary>
    /// Main dialog that hosts the baby list, the left/right buttons and the picture sprite; its
    /// show and hide events drive the demo model swap.
    /// </summary>
    private MBDlgBase _dlgBabyInfo;
    private MBDlgBase _dlgBornEffect;

    // 婴儿星座或者名字修改确认框
    private UIPersonalInfoMontify _montifyDlg;
    // 修改名字
    private UIModifyName _dlgModifyName;
    // 修改性别
    private UIChangeSex _dlgSexChange;
    // 喂食界面
    private UIBabyFeed _dlgBabyFeed;
    // 资质转换
    private UIBabyFoster _dlgBabyFoster;
    //选择翅膀
    private UIBabyChooseWing _dlgBabyChooseWing;
    //选择职业
    private UIBabyChooseJob _dlgBabyChooseJob;

    // item list
    private UIListView _listBaby;
    /// <summary>
    /// Shared controller that holds the pending selection, feed permission and stage hints; bound
    /// to this root in OnPostInit and unbound in OnDestroy.
    /// </summary>
    private BabyInfoController _controller;

    public UIBabyInfoRoot()
    {
    }

    /// <summary>
    /// All dialogs are created here, before OnPostInit, because OnPostInit reads child widgets out
    /// of _dlgBabyInfo.
    /// </summary>
    protected override void OnPreInit()
    {
        _dlgBabyInfo = this.CreateDialog<MBDlgBase>("dialog_baby").GetComponent<MBDlgBase>();
        _montifyDlg = this.CreateDialog<UIPersonalInfoMontify>("dialog_inputInfo").GetComponent<UIPersonalInfoMontify>();
        _dlgModifyName = this.CreateDialog<UIModifyName>("dialog_editName").GetComponent<UIModifyName>();
        _dlgSexChange = this.CreateDialog<UIChangeSex>("dialog_chooseSex").GetComponent<UIChangeSex>();
        _dlgBabyFeed = this.CreateDialog<UIBabyFeed>("dialog_feed").GetComponent<UIBabyFeed>();

        _dlgBornEffect = this.CreateDialog<MBDlgBase>("dialog_baobaojianglin").GetComponent<MBDlgBase>(); ;
        _dlgBabyFoster = this.CreateDialog<UIBabyFoster>("dialog_aptitude").GetComponent<UIBabyFoster>();
        _dlgBabyChooseWing = this.CreateDialog<UIBabyChooseWing>("dialog_choosewings").GetComponent<UIBabyChooseWing>();
        _dlgBabyChooseJob = this.CreateDialog<UIBabyChooseJob>("dialog_choosejob").GetComponent<UIBabyChooseJob>();
    }

    protected override void OnPostInit()
    {
        // Each row key registered below is the same key addBabyItem and OnBabyListRefresh pass to
        // AddItem; an unregistered key would have no prefab to build the row.
        _listBaby = _dlgBabyInfo.GetDlgItem<UIListView>("list_childhood");
        _listBaby.SetPrefabType<UIStarBreedItem>("item_breedStart");
        _listBaby.SetPrefabType<UIBreedingItem>("item_babyBorn");
        _listBaby.SetPrefabType<UICradleAndInfantItem>("item_infantStage");
        _listBaby.SetPrefabType<UIChildItem>("item_childhood");
        _listBaby.DefaultItemType = "item_childhood";
        _listBaby.onSelectItemChange += OnSelectedItemChange;
        // Setting the list's Controller to this root is how row items reach UIBabyInfoRoot through
        // Parent.Controller to open dialogs.
        _listBaby.Controller = this;
        // Re-runs the selection handler once the list's scroll spring settles; if the index has
        // not changed, the PendingSelectIndex check in the handler turns this into a no-op.
        _listBaby.onSpringFinished = ()=>
            {
                OnSelectedItemChange(_listBaby);
            };

        _spriteDemoBabyBreeding = _dlgBabyInfo.GetDlgItem<UISprite>("Sprite_babypicture");
        _btLeft = _dlgBabyInfo.GetDlgItem<UIImageButton>("Button_left");
        _btRight = _dlgBabyInfo.GetDlgItem<UIImageButton>("Button_right");

        _RegisterEvent();

        // The controller is bound before the first refresh, because OnBabyListRefresh calls
        // _controller.CanFeedNow().
        _controller = UIControllerManager.GetUIController<BabyInfoController>("UIBabyInfoController");
        _controller.BindInfoRoot(this);
        OnBabyListRefresh(0);
    }

    protected override void OnDialogCreated()
    {
        _InitUIComponent();
    }

    private void _InitUIComponent()
    {
        // The MBBabyInfoUIPlayer component added here is looked up later by the demo-baby methods;
        // each of them skips its work if the component is absent.
        gameObject.AddComponent<MBBabyInfoUIPlayer>();
    }

    #region MonoBehaviour Interface
    /// <summary>
    /// Clears the controller's back-reference so it no longer calls into a destroyed root.
    /// </summary>
    private void OnDestroy()
    {
        if(null != _controller)
            _controller.BindInfoRoot(null);
    }
    #endregion

    public void _RegisterEvent()
    {
        // Opening the dialog first fires the "OpenBabyInfo" guide event, then removes the demo
        // baby through DemoBabyManager.
        _dlgBabyInfo.EventDialogShow += (dlg) =>
            {
                PlayerGuideManager.Instance().TryTriggerEvent("OpenBabyInfo");

                OnOpenBabyInfoDlg();
            };

        _dlgBabyInfo.EventDialogHide += (dlg) =>
            {
                OnCloseBabyInfoDlg();
            };

        // 婴儿详细信息中，按钮响应

        _dlgBabyInfo.GetEventHandler("Button_left").onClick = (GameObject go) =>
            {
                // Moves the selection one row left; at index 0 the click does nothing.
                // OnSelectedItemChange(int) also rejects indexes that are out of range or already
                // selected.
                if (_listBaby.CurrentSelectedItem.Index > 0)
                {
                    OnSelectedItemChange(_listBaby.CurrentSelectedItem.Index - 1);
                }
            };

        // Moves the selection one row right; on the last row (Length - 1) the click does nothing.
        _dlgBabyInfo.GetEventHandler("Button_right").onClick = (GameObject go) =>
            {
                if (_listBaby.CurrentSelectedItem.Index < (_listBaby.Length - 1))
                {
                    OnSelectedItemChange(_listBaby.CurrentSelectedItem.Index + 1);
                }
            };
    }

    #region baby info
    public void ShowBabyInfo(bool show)
    {
        // Calls Show only when the requested state differs from the current one, so repeat calls
        // do not re-fire the dialog's show or hide events.
        if (show != _dlgBabyInfo.IsShow())
        {
            _dlgBabyInfo.Show(show);
        }
    }

    /// <summary>
    /// On close, the demo baby is destroyed and the selection reset to -1. A demo player is then
    /// re-entered at the local player's current position and rotation, and the camera focus is
    /// forced to its baby-info-closed type.
    /// </summary>
    public void OnCloseBabyInfoDlg()
    {
        DestroyDemoBaby();

        _controller.SelectedIndex = -1;

        var pos = LocalPlayer.GetInstance().GetPosition();
        var rot = ((SceneNode)LocalPlayer.GetInstance()).GetRotation();
        _demoPlayer = null;
        DemoBabyManager.EnterDemoPlayer(pos, rot);

        FocusHelper.ForceSetFocusType( FocusHelper.FocusType2.enFocusOnBabyinfo_Close );
    }

    public void OnOpenBabyInfoDlg()
    {
        DemoBabyManager.ExitDemoBaby();
    }

    public void CoDestroyDemoBaby()
    {
        MBBabyInfoUIPlayer _component = gameObject.GetComponent<MBBabyInfoUIPlayer>();
        if (null != _component)
        {
            _component.CoDestroyDemoBaby();
        }
    }

    public void DestroyDemoBaby()
    {
        MBBabyInfoUIPlayer _component = gameObject.GetComponent<MBBabyInfoUIPlayer>();
        if (null != _component)
        {
            _component.OnDestryDemoBaby();
        }
    }

    public bool IsBabyInfoOpen()
    {
        return _dlgBabyInfo != null && _dlgBabyInfo.IsShow();
    }

    /// <summary>
    /// Rebuilds the list from BabyManager, using the local player's collection when BabyManager's
    /// _playerID is the local player and the other-player collection otherwise. For example, two
    /// babies plus a start-breeding row give Length 3; a requested index of 5 then selects row 0.
    /// </summary>
    public void OnBabyListRefresh(int index)
    {
        var shItemData = BabyManager.Instance();
        BabyManager.BabyCollection itemList = null;
        if (shItemData._playerID == LocalPlayer.GetInstance().GetId())
        {
            itemList = shItemData._playerSelf;
        }
        else
        {
            itemList = shItemData._playerOther;
        }

        // The list is emptied first, so rows never pile up across refreshes.
        _listBaby.RemoveAll();
        foreach (var item in itemList.babyDetails)
        {
            addBabyItem(item);
        }

        // The start-breeding row is always appended after the baby rows, so its index equals the
        // number of babies.
        if (_controller.CanFeedNow())
        {
            _listBaby.AddItem(new BabyManager.StartBreedItemData(), "item_breedStart");
        }

        // Selection falls back to the first entry when the requested index is past the end, so a
        // refresh after a baby is removed still leaves something selected. An empty list leaves
        // the selection as it is.
        if (_listBaby.Length > 0)
        {
            _listBaby.CurrentSelectedItem = (index < _listBaby.Length) ? _listBaby[index] : _listBaby[0];
        }
    }

    /// <summary>
    /// Maps server stage to row type: 1 gives item_babyBorn, 2 or 3 give item_infantStage, 4 gives
    /// item_childhood. Any other stage is logged and gets no row. Babies without rpcData are
    /// skipped, so the row count can be lower than babyDetails.Count.
    /// </summary>
    void addBabyItem(BabyManager.BabyDetail baby)
    {
        if (null == baby.rpcData)
        {
            return;
        }

        var _stage = baby.rpcData.stage;
        switch (_stage)
        {
            case 1:
                _listBaby.AddItem(baby, "item_babyBorn");
                break;
            case 2:
            case 3:
                _listBaby.AddItem(baby, "item_infantStage");
                break;
            case 4:
                _listBaby.AddItem(baby, "item_childhood");
                break;
            default:
                Debug.LogError("------violating baby growth progress:>" + baby.rpcData.stage + "------");
                break;
        }
    }

    /// <summary>
    /// Handles a selection reported by the list. The same index as PendingSelectIndex returns at
    /// once, so repeat notifications do no work. Otherwise it updates the arrow buttons, hides the
    /// picture sprite, destroys the current demo baby, then chooses between a server request for a
    /// baby row and a player preview for the start-breeding row.
    /// </summary>
    public void OnSelectedItemChange(UIListView list)
    {
        var index = list.CurrentSelectedItem.Index;
        if (_controller.PendingSelectIndex == index)
        {
            return;
        }

        _controller.PendingSelectIndex = index;

        // The left arrow is shown only when a row exists before this one, and the right arrow only
        // when a row exists after it.
        NGUITools.SetActive(_btLeft.gameObject, (0 < index));
        NGUITools.SetActive(_btRight.gameObject, index < _listBaby.Length - 1);

        _demoPlayer = null;
        _controller.IsReady();
        NGUITools.SetActive(_spriteDemoBabyBreeding.gameObject, false);

        DestroyDemoBaby();

        var shItemData = BabyManager.Instance();
        BabyManager.BabyCollection itemList = null;
        if (shItemData._playerID == LocalPlayer.GetInstance().GetId())
        {
            itemList = shItemData._playerSelf;
        }
        else
        {
            itemList = shItemData._playerOther;
        }

        // The row count is the number of babies, plus one for the start-breeding row, but only
        // when viewing your own babies and feeding is allowed. For example, with 2 babies and
        // CanFeedNow true, childCnt is 3: index 0 or 1 requests baby data, and index 2 shows the
        // player preview.
        int childCnt = itemList.babyDetails.Count;
        if (shItemData._playerID == LocalPlayer.GetInstance().GetId())
        {
            if (_controller.CanFeedNow())
            {
                childCnt += 1;
            }
        }

        if (index < childCnt)
        {
            if (index < itemList.babyDetails.Count)
            {
                var shListItem = list.CurrentSelectedItem.Data as BabyManager.BabyDetail;
                if (null != shListItem && null != shListItem.rpcData)
                {
                    // Asks the server for this baby with the UIPANEL request type. The model or
                    // picture is shown later by OnRefreshDemoBabyForUITexture, not here.
                    RequestSender.SendBabyGet(shItemData._playerID, shListItem.rpcData.id, BabyRequestType.UIPANEL);
                }
            }
            else
            {
                // 请求玩家信息后，再显示
                QueryGetPlayerInfo_Re.Instance.GetData(BabyManager.Instance()._playerID,
                    (info) =>
                    {
                        // The preview waits for the player info query to finish, so the equipment
                        // shown matches the player's data.
                        ShowDomePlayer(info.Info.playerinfo);
                    });
            }
        }
    }

    /// <summary>
    /// 展现玩家demo前，先请求玩家信息
    /// </summary>
    /// <param name="briefInfo"></param>
    public void ShowDomePlayer(LANRAREL.Rpcdata.PlayerBriefInfo briefInfo)
    {
        // Gender 0 maps to Male and any other value to Female. The preview of the other gender is
        // hidden so that only one model is visible. With no brief info, the local player's gender
        // is used with no equipment.
        if (null != briefInfo)
        {
            var gender = briefInfo.gender == 0 ? Metadata.Gender.Male : Metadata.Gender.Female;
            _demoPlayer = DemoBabyManager.GetDemoBabyForRoleCreate(gender, briefInfo.equipment);

            if (gender == Metadata.Gender.Female)
                DemoBabyManager.SetPreviewVisible(Metadata.Gender.Male, false);
            else
                DemoBabyManager.SetPreviewVisible(Metadata.Gender.Female, false);
        }
        else
        {
            _demoPlayer = DemoBabyManager.GetDemoBabyForRoleCreate(LocalPlayer.GetInstance().CurrentGender(), null);
        }
    }

    void Update()
    {
        // Touch rotation is applied only while a demo player exists and its model has loaded; both
        // are null-checked every frame.
        if (null != _demoPlayer)
        {
            if (null != _demoPlayer.ModelObject())
            {
                _demoPlayer.HandleTouchRotation(0.1f, 0.1f, 0.4f, 0.8f);
            }
        }
    }

    /// <summary>
    /// star breeding 被点击时
    /// </summary>
    /// <param name="selected"></param>
    public void OnSelectedItemChange(int selected)
    {
        // Ignores indexes outside 0..Length-1 and the row already selected, so arrow clicks at
        // either end or repeat clicks change nothing.
        var _curIndex = _listBaby.CurrentSelectedItem.Index;
        if (selected < 0 || selected >= _listBaby.Length || _curIndex == selected)
        {
            return;
        }

        Debug.Log("~~~~~OnSelectedItemChange : " + selected + "~~~~~~");
        _listBaby.CurrentSelectedItem = _listBaby[selected];
    }

    /// <summary>
    /// 婴儿信息更新时，刷新婴儿信息显示
    /// </summary>
    public void OnRefreshCurrentBabyInfoContent()
    {
        // Drops the refresh if the selection has moved since the request was made;
        // PendingSelectIndex records the row the last request was for.
        int _curShowIndex = _controller.PendingSelectIndex;
        if (_curShowIndex != _listBaby.CurrentSelectedItem.Index)
        {
            return;
        }

        if (null != _listBaby.CurrentSelectedItem)
        {
            _listBaby.CurrentSelectedItem.RefreshItemSelf();
        }
    }

    /// <summary>
    /// 婴儿信息请求后，刷新正常婴儿的信息展示
    /// </summary>
    public void OnRefreshDemoBabyForUITexture()
    {
        // Uses the same stale-selection check as the content refresh, so a late reply cannot draw
        // a model for a row that is no longer selected.
        int _curShowIndex = _controller.PendingSelectIndex;
        if (_curShowIndex != _listBaby.CurrentSelectedItem.Index)
        {
            return;
        }
        if (null != _listBaby.CurrentSelectedItem)
        {
            var curBaby = _listBaby.CurrentSelectedItem.Data as BabyManager.BabyDetail;
            if (null != curBaby)
            {
                // A pregnancy-stage baby has no model and shows the static picture instead. Every
                // other stage is handed to MBBabyInfoUIPlayer to display.
                if (curBaby.curStage == BabyManager.BabyStage.PREGNANCY)
                {
                    NGUITools.SetActive(_spriteDemoBabyBreeding.gameObject, true);
                }
                else
                {
                    MBBabyInfoUIPlayer _component = gameObject.GetComponent<MBBabyInfoUIPlayer>();
                    if (null != _component)
                    {
                        _component.ShowDemoBaby(curBaby);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 婴儿星座点击后，显示确认对话框
    /// </summary>
    public void OnOpenConstellationModifyDlg(string title, int selected, string[] items, System.Action<int, string> callback)
    {
        // The dialog is filled before DoModal, so it opens with the given title, preselected
        // index, options and confirm callback.
        _montifyDlg.UpdateUI(title, selected, items, callback);
        _montifyDlg.DoModal();
    }

    /// <summary>
    /// 婴儿名字点击后，显示名字编辑窗口
    /// </summary>
    /// <param name="curName"></param>要修改的名字
    /// <param name="callback"></param>修改确认回调函数
    public void OnOpenNameModifyDlg(string curName, System.Action<string> callback)
    {
        if (_dlgModifyName != null)
        {
            _dlgModifyName.UpdateUI(curName, callback);
            _dlgModifyName.DoModal();
        }
    }

    public void OnOpenSexChangeDlg(int gender, System.Action<int> callback)
    {
        if (_dlgSexChange != null)
        {
            _dlgSexChange.UpdateUI(gender, callback);
            _dlgSexChange.DoModal();
        }
    }

    /// <summary>
    /// Stores the target baby id and stage on the shared controller, then requests the local
    /// player's baby with the CLONE_ITEM request type instead of UIPANEL.
    /// </summary>
    public void OpenForGetStageInfo(long babyId, BabyManager.BabyStage period)
    {
        _controller.FeedHintTargetId = babyId;
        _controller.CurrentStage = period;

        RequestSender.SendBabyGet(LocalPlayer.GetInstance().GetId(), babyId, BabyRequestType.CLONE_ITEM);
    }

    public void OpenBabyFeedDlg()
    {
        if (null != _dlgBabyFeed)
        {
            _dlgBabyFeed.DoModal();
        }
    }

    public void OpenBabyFosterDlg()
    {
        if (null != _dlgBabyFoster)
        {
            _dlgBabyFoster.DoModal();
        }
    }

    public void OpenBabyChooseJobDlg()
    {
        if (null != _dlgBabyChooseJob)
        {
            _dlgBabyChooseJob.DoModal();
        }
    }

    /// <summary>
    /// Acts only when the requested visibility differs from the current one. Showing goes through
    /// DoModal, while hiding calls Show(false).
    /// </summary>
    public void ShowChooseWingDlg(bool isShow)
    {
        if (null != _dlgBabyChooseWing)
        {
            if (_dlgBabyChooseWing.IsShow() != isShow)
            {
                if (isShow)
                    _dlgBabyChooseWing.DoModal();
                else
                    _dlgBabyChooseWing.Show(false);
            }
        }
    }

    public void OnPlayBirthEffect(long babyId)
    {
        if (null != _dlgBornEffect)
        {
            _dlgBornEffect.Show(true);
            // The birth effect dialog is hidden by the coroutine 3.5 seconds after it is shown.
            StartCoroutine(_WaitAndDisableObj(_dlgBornEffect, 3.5f));
        }
    }

    /// <summary>
    /// 播放完成特效后，隐藏特效
    /// </summary>
    /// <param name="dlg"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator _WaitAndDisableObj(MBDlgBase dlg, float time)
    {
        yield return new WaitForSeconds(time);
        dlg.Show(false);
    }

    /// <summary>
    /// Refused with a popup while the item bag or shop controller reports ready. Otherwise the
    /// pending row is copied into BabyManager.CurSelectedIndex before CurFromFetchedData reads it.
    /// A takeout is requested only for stage-3 or stage-4 child info, and only when the player has
    /// no rig link or is linked to a different entity. Other stages send nothing.
    /// </summary>
    public void OnTackOutBaby()
    {
        var xsItemBagCtrl = UIControllerManager.GetUIController<ItemBagController>("UIItemBagController");
        var xsShopCtrl = UIControllerManager.GetUIController<ShopController>("UIShopController");
        if ((xsItemBagCtrl != null && xsItemBagCtrl.IsReady())
            || (xsShopCtrl != null && xsShopCtrl.IsReady()))
        {
            SysMessageController.Popup(BabyManager.BabyConfig2.cannot_take_baby_hint, PopupMessage.MessageBoxStyle.Default, true);
            return;
        }

        BabyManager.Instance().CurSelectedIndex = _controller.PendingSelectIndex;
        var curBaby = BabyManager.Instance().CurFromFetchedData();
        LANRAREL.Rpcdata.GBabyStage3Info rpc3Info = null;
        LANRAREL.Rpcdata.GBabyStage4Info rpc4Info = null;
        if (null != curBaby)
        {
            rpc3Info = curBaby.childInfo as LANRAREL.Rpcdata.GBabyStage3Info;
            rpc4Info = curBaby.childInfo as LANRAREL.Rpcdata.GBabyStage4Info;
        }
        if (null != rpc3Info)
        {
            var mainPlayer = LocalPlayer.GetInstance();
            if (null == mainPlayer.RigLink() || ((EntityBase)mainPlayer.RigLink()).GetId() != rpc3Info.id)
            {
                BabyRequests.TakeoutBaby(rpc3Info.id);
            }
        }
        else if (null != rpc4Info)
        {
            var mainPlayer = LocalPlayer.GetInstance();
            if (null == mainPlayer.RigLink() || ((EntityBase)mainPlayer.RigLink()).GetId() != rpc4Info.id)
            {
                BabyRequests.TakeoutBaby(rpc4Info.id);
            }
        }
    }

    /// <summary>
    /// Uses the same item bag and shop check as OnTackOutBaby, then sends a takeout request with 0
    /// in place of a baby id.
    /// </summary>
    public void OnTackBackBaby()
    {
        var xsItemBagCtrl = UIControllerManager.GetUIController<ItemBagController>("UIItemBagController");
        var xsShopCtrl = UIControllerManager.GetUIController<ShopController>("UIShopController");
        if ((xsItemBagCtrl != null && xsItemBagCtrl.IsReady())
            || (xsShopCtrl != null && xsShopCtrl.IsReady()))
        {
            SysMessageController.Popup(BabyManager.BabyConfig2.cannot_take_baby_hint, PopupMessage.MessageBoxStyle.Default, true);
            return;
        }
        var mainPlayer = LocalPlayer.GetInstance();
        if (mainPlayer != null)
        {
            BabyRequests.TakeoutBaby(0);
        }
    }

    #endregion
    

    /// <summary>
    /// 婴儿信息界面中的清除cd按钮
    /// </summary>
    /// <param name="go"></param>
    public void OnButtonClearFeedCooling(GameObject go)
    {
        if (null != _controller)
        {
            _controller.ClearFeedCooldown();
        }

    }

    /// <summary>
    /// 当前婴儿对应的数据
    /// </summary>
    public BabyManager.BabyDetail curSelectedBabyDetailData
    {
        // Returns null when nothing is selected or when the selected index is at or past the baby
        // count, as with the start-breeding row; otherwise returns the row's BabyDetail.
        get
        {
            var shItemData = BabyManager.Instance();
            BabyManager.BabyDetail curListItem = null;
            BabyManager.BabyCollection itemList = null;
            if (shItemData._playerID == LocalPlayer.GetInstance().GetId())
            {
                itemList = shItemData._playerSelf;
            }
            else
            {
                itemList = shItemData._playerOther;
            }
            if (_listBaby.CurrentSelectedItem != null
                && (_listBaby.CurrentSelectedItem.Index) < itemList.babyDetails.Count)
            {
                curListItem = _listBaby.CurrentSelectedItem.Data as BabyManager.BabyDetail;
            }
            return curListItem;
        }
    }
}


// 婴儿开始繁殖item
public class UIStarBreedItem : UIListItemBase
{
    /// <summary>
    /// Looked up lazily; it also serves as the flag that the click handler has already been
    /// attached, so the handler is added only once.
    /// </summary>
    UIImageButton _btnStartBreed;

    public UIStarBreedItem()
    {
    }

    void FindCtrl()
    {
        if (_btnStartBreed == null)
        {
            _btnStartBreed = transform.Find("Button_breedStart").GetComponent<UIImageButton>();
            UIEventListener.Get(_btnStartBreed.gameObject).onClick = OnButtonBreedClick;
        }
    }

    /// <summary>
    /// The row carries no data of its own; updating it only makes sure the button is wired.
    /// </summary>
    protected override void OnUpdateItem(ListItemData d)
    {
        FindCtrl();
    }

    /// <summary>
    /// 开始繁殖点击事件
    /// </summary>
    public void OnButtonBreedClick(GameObject go)
    {
        // The couple-breed flag picks which shop item is priced: item2ID for couples, itemID
        // otherwise. If that item is not in the shop, the hint stays empty and the confirmation
        // still opens.
        var babyData = BabyManager.Instance();

        string btnHint = string.Empty;

        if (babyData.isCoupleBreed)
        {
            ShopItem shItem = Shop.FindItemInShop(BabyManager.BabyConfig2.coupleBreedItem.item2ID);
            if (null != shItem)
            {
                var price = shItem.ComputeMoney(1);
                btnHint = string.Format(BabyManager.BabyConfig2.coupleBBStrings.breed_start_hint2, price.Price, price.GetText());
            }
        }
        else
        {
            ShopItem shItem = Shop.FindItemInShop(BabyManager.BabyConfig2.coupleBreedItem.itemID);
            if (null != shItem)
            {
                var price = shItem.ComputeMoney(1);
                btnHint = string.Format(BabyManager.BabyConfig2.coupleBBStrings.breed_start_hint1, price.Price, price.GetText());
            }
        }

        var data = SysMessageController.Popup(btnHint, PopupMessage.MessageBoxStyle.Confirm);

        // The breed request is sent only when the player confirms the popup.
        data.OnOk += _OnClick_BreedStart;
    }

    static void _OnClick_BreedStart(MessageContext userdata)
    {
        BabyRequests.RequestTryBreed();
    }
}

// 婴儿出生item
public class UIBreedingItem : UIListItemBase
{
    // 婴儿详细信息根节点
    private Transform _tranfromInfo;
    // 性别比例进度条
    private UISlider _sliderSexProgress;
    // 女孩比例lable
    private UILabel _labelGirlPercent;
    // 男孩比例lable
    private UILabel _labelBoyPercent;
    // 繁殖进度条
    private UISlider _sliderBreedingProgress;
    // 出生时间lable
    private UILabel _labelBornTime;
    // 婴儿星座
    private UILabel _labelConStellation;
    // 立即出生购买按钮
    private GameObject _goBornNow;
    // 星座修改按钮
    private GameObject _goConstellationChange;
    // 婴儿性别修改按钮
    private GameObject _goSexChange;

    public UIBreedingItem()
    {
    }

    /// <summary>
    /// All child widgets sit under subdialog_babyInfo. _tranfromInfo being non-null marks them as
    /// found, so lookups and click wiring run once per item.
    /// </summary>
    void FindCtrl()
    {
        if (_tranfromInfo == null)
        {
            _tranfromInfo = transform.Find("subdialog_babyInfo");
            _labelConStellation = _tranfromInfo.Find("Label_constellation").GetComponent<UILabel>();

            _sliderSexProgress = _tranfromInfo.Find("Progress_sex").GetComponent<UISlider>();
            _labelBoyPercent = _tranfromInfo.Find("Progress_sex/Label_boyPercent").GetComponent<UILabel>();
            _labelGirlPercent = _tranfromInfo.Find("Progress_sex/Label_girlPercent").GetComponent<UILabel>();

            _sliderBreedingProgress = _tranfromInfo.Find("Progress_breeding").GetComponent<UISlider>();
            _labelBornTime = _tranfromInfo.Find("Progress_breeding/Label_time").GetComponent<UILabel>();

            _goSexChange = _tranfromInfo.Find("Button_chooseSex").gameObject;
            _goConstellationChange = _tranfromInfo.Find("Button_changeConstellation").gameObject;
            _goBornNow = _tranfromInfo.Find("Button_born").gameObject;

            UIEventListener.Get(_goConstellationChange).onClick = OnConstellationChooseClick;
            UIEventListener.Get(_goSexChange).onClick = OnChangeSexClick;
            UIEventListener.Get(_goBornNow).onClick = OnBornNowClick;
        }
    }

    public void OnButtonClick(GameObject go)
    {
        Debug.Log("------Button : " + go.name + "------");
    }

    /// <summary>
    /// 立即出生购买按钮点击
    /// </summary>
    public void OnBornNowClick(GameObject go)
    {
        // Builds the price hint from the speed-up shop item and the horoscope name indexed by the
        // baby's astrology, then sends the force-born request for this baby only on confirmation.
        var hint = string.Empty;
        var itemData = Proxy.Data as BabyManager.BabyDetail;
        if (null != itemData && null != itemData.childInfo)
        {
            LANRAREL.Rpcdata.GBabyStage1Info rpcInfo = itemData.childInfo as LANRAREL.Rpcdata.GBabyStage1Info;
            var _astrology = rpcInfo.astrology;
            ShopItem shItem = Shop.FindItemInShop(BabyManager.BabyConfig2.breedSpeedupItem);
            if (null != shItem)
            {
                var price = shItem.ComputeMoney(1);
                hint = string.Format(BabyManager.BabyConfig2.baby_born_now_hint, price.Price, price.GetText(),
                    BabyManager.BabyConfig2.horoscopeTimes[_astrology].horoscope_name);
            }
            var data = SysMessageController.Popup(hint, PopupMessage.MessageBoxStyle.Confirm);
            data.OnOk += (userdata) =>
            {
                BabyRequests.BabyForceBorn(itemData.rpcData.id);
            };
        }
    }

    /// <summary>
    /// Derives a horoscope slot from the server hour: hour / 2, so 15:00 gives 7. The loop
    /// subtracts the table length while the index is greater than it; with a table longer than 7
    /// entries, 7 is used as is.
    /// </summary>
    public string CalcHoroscopeName(out int horoscopeIdx)
    {
        horoscopeIdx = 0;

        var tm = TimeFormatter.FromUnixTime(Game.Instance.CurrentTimeServer);
        horoscopeIdx = tm.Hour / 2;
        while (horoscopeIdx > BabyManager.BabyConfig2.horoscopeTimes.Length)
        {
            horoscopeIdx = horoscopeIdx - BabyManager.BabyConfig2.horoscopeTimes.Length;
        }
        return BabyManager.BabyConfig2.horoscopeTimes[horoscopeIdx].horoscope_name;
    }

    // 婴儿星座选择按钮被点击后
    public void OnConstellationChooseClick(GameObject go)
    {
        // Defaults to slot 0 when the row has no child info, so the dialog still opens with a
        // preselection.
        int curStar = 0;
        var itemData = Proxy.Data as BabyManager.BabyDetail;
        if (null != itemData && null != itemData.childInfo)
        {
            LANRAREL.Rpcdata.GBabyStage1Info rpcInfo = itemData.childInfo as LANRAREL.Rpcdata.GBabyStage1Info;
            curStar = rpcInfo.astrology;
        }

        var shData = BabyManager.BabyConfig2;
        var root = Parent.Controller as UIBabyInfoRoot;
        root.OnOpenConstellationModifyDlg(shData.modify_horoscope_title, curStar, formatHoroscopTimes(), OnModifyConstellationConfirm);
    }

    /// <summary>
    /// 星座时间格式化
    /// </summary>
    /// <returns></returns>
    public string[] formatHoroscopTimes()
    {
        // Each entry is formatted as "name(time)" in table order, so the dialog's selected index
        // equals the astrology index sent to the server.
        var tmpData = BabyManager.BabyConfig2.horoscopeTimes;
        List<string> tmpList = new List<string>();

        for (int i = 0; i < tmpData.Length; i++)
        {
            var str = string.Format("{0}({1})", tmpData[i].horoscope_name, tmpData[i].horoscope_time);
            tmpList.Add(str);
        }

        return tmpList.ToArray();
    }

    /// <summary>
    /// 星座修改确认
    /// </summary>
    /// <param name="index">要修改为的星座</param>
    /// <param name="item"></param>
    public void OnModifyConstellationConfirm(int index, string item)
    {
        // Choosing the current horoscope shows the "not modified" hint and stops. A different one
        // shows the priced confirmation, and only then sends BabyHoroscopeChange with the chosen
        // index. If the child info is not stage-1 data, the not-modified path runs with an empty
        // hint.
        var itemData = Proxy.Data as BabyManager.BabyDetail;
        if (null != itemData && null != itemData.childInfo)
        {
            bool isModifyed = false;
            string hint = string.Empty;
            string realHint = string.Empty;
            LANRAREL.Rpcdata.GBabyStage1Info rpcInfo = itemData.childInfo as LANRAREL.Rpcdata.GBabyStage1Info;
            if (null != rpcInfo)
            {
                if (index != rpcInfo.astrology)
                {
                    isModifyed = true;
                }

                hint = string.Format(BabyManager.BabyConfig2.nonmodify_horoscope_hint, BabyManager.BabyConfig2.horoscopeTimes[index].horoscope_name);
            }
            if (!isModifyed)
            {
                SysMessageController.Popup(hint, PopupMessage.MessageBoxStyle.Default, true);
                return;
            }

            ShopItem shItem = Shop.FindItemInShop(BabyManager.BabyConfig2.modifyHoroscopeItemId);
            if (null != shItem)
            {
                var price = shItem.ComputeMoney(1);
                realHint = string.Format(BabyManager.BabyConfig2.modify_horoscope_hint, BabyManager.BabyConfig2.horoscopeTimes[index].horoscope_name, price.Price, price.GetText());
            }
            var data = SysMessageController.Popup(realHint, PopupMessage.MessageBoxStyle.Confirm, true);
            data.OnOk += (userdata) =>
            {
                BabyRequests.BabyHoroscopeChange(itemData.rpcData.id, index);
            };
        }
    }

    /// <summary>
    /// 婴儿性别选择按钮被点击
    /// </summary>
    public void OnChangeSexClick(GameObject go)
    {
        // Opens the gender dialog only for stage-1 child info. The callback applies the same rule
        // as the horoscope change: keeping the same gender shows a hint with the current gender's
        // name, while a new one needs a priced confirmation before BabyGenderChange is sent.
        var itemData = Proxy.Data as BabyManager.BabyDetail;
        if (itemData != null)
        {
            var stage_info = itemData.childInfo as LANRAREL.Rpcdata.GBabyStage1Info;
            if (stage_info != null)
            {
                var root = Parent.Controller as UIBabyInfoRoot;
                root.OnOpenSexChangeDlg(stage_info.gender, (gender) =>
                {
                    bool isModifyed = false;
                    string hint = string.Empty;
                    string realHint = string.Empty;
                    if (stage_info != null)
                    {
                        if (gender != stage_info.gender)
                        {
                            isModifyed = true;
                        }
                        hint = string.Format(BabyManager.BabyConfig2.nonmodify_gender_hint, BabyManager.BabyConfig2.baby_gender_name[stage_info.gender]);
                    }
                    if (!isModifyed)
                    {
                        SysMessageController.Popup(hint, PopupMessage.MessageBoxStyle.Default, true);
                        return;
                    }

                    ShopItem shItem = Shop.FindItemInShop(BabyManager.BabyConfig2.modifyGenderItemId);
                    if (null != shItem)
                    {
                        var price = shItem.ComputeMoney(1);
                        realHint = string.Format(BabyManager.BabyConfig2.modify_gender_hint, price.Price, price.GetText());
                    }
                    var data = SysMessageController.Popup(realHint, PopupMessage.MessageBoxStyle.Confirm, true);
                    data.OnOk += (userdata) =>
                    {
                        BabyRequests.BabyGenderChange(itemData.rpcData.id, gender);
                    };
                });
            }
        }
    }

    /// <summary>
    /// Runs only for a row with a valid proxy index and BabyDetail data. The horoscope, gender and
    /// born-now buttons are shown only when viewing your own babies.
    /// </summary>
    protected override void OnUpdateItem(ListItemData d)
    {
        FindCtrl();
        var itemData = d as BabyManager.BabyDetail;
        if (null != Proxy && Proxy.Index >= 0)
        {
            if (null != itemData)
            {
                var tempData = BabyManager.Instance();

                if (tempData._playerID == LocalPlayer.GetInstance().GetId())
                {
                    NGUITools.SetActive(_goConstellationChange, true);
                    NGUITools.SetActive(_goSexChange, true);
                    NGUITools.SetActive(_goBornNow, true);
                }
                else
                {
                    NGUITools.SetActive(_goConstellationChange, false);
                    NGUITools.SetActive(_goSexChange, false);
                    NGUITools.SetActive(_goBornNow, false);
                }

                _RefreshBabyBreedingInfo();
            }
        }
    }

    /// <summary>
    /// Progress is 1 minus remaining time over breed_duration. For example, a duration of 1000 with
    /// 250 left gives 0.75. It is pinned to 1.0 once the server time reaches birth_time.
    /// </summary>
    void _RefreshBirthTimeSlider(int birth_time)
    {
        if (Game.Instance.CurrentTimeServer >= birth_time)
        {
            _sliderBreedingProgress.sliderValue = 1.0f;
        }
        else
        {
            _sliderBreedingProgress.sliderValue = 1.0f - (float)(birth_time - Game.Instance.CurrentTimeServer) / BabyManager.BabyConfig2.breed_duration;
        }
    }

    /// <summary>
    /// 怀孕婴儿信息设置
    /// </summary>
    void _RefreshBabyBreedingInfo()
    {
        // Fills the row only for a pregnancy-stage baby with stage-1 info. It sets the birth time
        // label using birth_time_fmt, the progress bar with the same formula as
        // _RefreshBirthTimeSlider, and the horoscope label.
        var componet = BabyManager.Instance();

        var itemDetail = Proxy.Data as BabyManager.BabyDetail;
        if (null != itemDetail && itemDetail.curStage == BabyManager.BabyStage.PREGNANCY)
        {
            LANRAREL.Rpcdata.GBabyStage1Info _pregnantcyInfo = itemDetail.childInfo as LANRAREL.Rpcdata.GBabyStage1Info;
            if (null != _pregnantcyInfo)
            {
                var tm = TimeFormatter.FromUnixTime(_pregnantcyInfo.birth_time);
                var str = string.Format(BabyManager.BabyConfig2.birth_time_fmt, tm.Year, tm.Month, tm.Day, tm.Hour, tm.Minute, tm.Second);
                _labelBornTime.text = str;
                if (Game.Instance.CurrentTimeServer >= _pregnantcyInfo.birth_time)
                {
                    _sliderBreedingProgress.sliderValue = 1.0f;
                }
                else
                {
                    _sliderBreedingProgress.sliderValue = 1.0f - (float)(_pregnantcyInfo.birth_time - Game.Instance.CurrentTimeServer) / BabyManager.BabyConfig2.breed_duration;
                }

                _SetBabyHoroscope(_pregnantcyInfo.astrology);

                if (componet._playerID == LocalPlayer.GetInstance().GetId())
                {
                    NGUITools.SetActive(_goSexChange, true);
                }

                // 性别比例显示
                var _percentGBoy = _pregnantcyInfo.gender == 0 ? 100 : (_pregnantcyInfo.gender == 1 ? 0 : 50);
                // Gender 0 gives 100% boy, gender 1 gives 0%, and any other value gives 50%. The
                // girl label always shows the remainder, so the two labels add up to 100.
                _labelBoyPercent.text = string.Format(" {0}%", _percentGBoy);
                _labelGirlPercent.text = string.Format(" {0}%", 100 - _percentGBoy);
                if (0 < _percentGBoy)
                {
                    _sliderSexProgress.sliderValue = _percentGBoy / 100f;
                }
                else
                {
                    _sliderSexProgress.sliderValue = 1.0f;
                }
            }
        }
    }

    /// <summary>
    /// An astrology value outside the horoscope table leaves the label empty; a value inside it
    /// shows "name(time)", as in the selection list.
    /// </summary>
    void _SetBabyHoroscope(byte astrology)
    {
        var str = string.Empty;
        if (0 <= astrology && astrology < BabyManager.BabyConfig2.horoscopeTimes.Length)
        {
            str = string.Format("{0}({1})", BabyManager.BabyConfig2.horoscopeTimes[astrology].horoscope_name
            , BabyManager.BabyConfig2.horoscopeTimes[astrology].horoscope_time);
        }

        _labelConStellation.text = str;
    }
}
