/*
 * Root of the couple screens. It creates the self, other, sweet-events, break-up, marriage-room
 * and ring-shop dialogs, registers itself with the couple controller, and routes the controller's
 * calls to those dialogs. Dialogs are made in OnPreInit, while the static Instance and the
 * controller's view are set in OnPostInit and cleared in OnRelease. Show picks a dialog by whether
 * the couple's owner is the local player and keeps the info, so the marriage-room and ring-shop
 * steps can be filled from it.
 */
using UnityEngine;
using System;
using Metadata;

public class UICoupleRoot : MBRootBase {

	// 组建
	private ActivityControllers.CoupleInfoController _controller;
	private UICoupleInfoSelf _dlgSelf;
	private UICoupleInfoOther _dlgOther;
    private UICoupleSweetEvents _dlgEvents;
    private UIBreakUp _dlgBreak;
    private UICoupleInfoMarriageRoom _dlgMarriageRoom;
    private UICoupleInfoRingShop _dlgCoupleInfoRingShop;

    // 当前查看的玩家的info用于后续tab正确使用
    private ActivityControllers.CoupleManager.CoupleInfo _curPlayerInfo;

	/// <summary>
	/// Null until OnPostInit and again after OnRelease.
	/// </summary>
	public static UICoupleRoot Instance { get; private set; }

	/// <summary>
	/// Both properties read dialogs created in OnPreInit.
	/// </summary>
	public bool SelfInfoVisible{ get{ return _dlgSelf.IsShow();} }
	public bool OtherInfoVisible{ get{ return _dlgOther.IsShow();} }
    // 销毁
    //
    void OnDestroy()
    {
		// Unregisters the view on destroy as well as in OnRelease.
		_controller.SetCoupleView(null);
    }

	protected override void OnPreInit()
	{	
		_controller = UIControllerManager.GetUIController<ActivityControllers.CoupleInfoController>("UICoupleController");
		_dlgSelf = this.CreateDialog<UICoupleInfoSelf>("dialog_coupleInfoMine").GetComponent<UICoupleInfoSelf>();
		_dlgOther = this.CreateDialog<UICoupleInfoOther>("dialog_coupleInfoOthers").GetComponent<UICoupleInfoOther>();
		_dlgEvents = this.CreateDialog<UICoupleSweetEvents>("dialog_sweetEvents").GetComponent<UICoupleSweetEvents>();
        _dlgBreak = this.CreateDialog<UIBreakUp>("dialog_breakUp").GetComponent<UIBreakUp>();
        _dlgMarriageRoom = this.CreateDialog<UICoupleInfoMarriageRoom>("dialog_createMarriageRoom").GetComponent<UICoupleInfoMarriageRoom>();
        _dlgCoupleInfoRingShop = this.CreateDialog<UICoupleInfoRingShop>("dialog_proposalRing").GetComponent<UICoupleInfoRingShop>();
	}
	
	protected override void OnPostInit()
	{
		Instance = this;
		_controller.SetCoupleView(this);
	}

	protected override void OnRelease()
	{
		Instance = null;
		_controller.SetCoupleView(null);
	}
	
	/// <summary>
	/// 显示UI。
	/// </summary>
	/// <param name="info">Info.</param>
	internal void Show(ActivityControllers.CoupleManager.CoupleInfo info)
	{
        // 信息有误
        if (info == null || info.Partner == null || info.Partner.RoleId == 0L) return;

		// Hides the self, other, ring-shop and marriage-room dialogs first, so only the chosen one
		// is visible.
		Hide();
		// The player's own couple info opens the non-modal self dialog; anyone else's opens the
		// other dialog modally.
		if( info.Owner.RoleId == Gameplay.LocalPlayer.GetInstance().GetId() ) 
		{
			_dlgSelf.Show(true);
			_dlgSelf.SetInfo(info);
		}
        else
        {
            _dlgOther.DoModal();
            _dlgOther.SetInfo(info);
        }

        // Kept for ShowMarriageRoomChooseUI and ShowRingShopUI, which pass it to their dialogs.
        _curPlayerInfo = info;
        ActivityControllers.CoupleManager.GetInstance().RefreshCoupleData();
	}


	/// <summary>
	/// 隐藏UI
	/// </summary>
	public void Hide()
	{
		// The sweet-events and break-up dialogs are left as they are.
		_dlgSelf.Show(false);
		_dlgOther.Show(false);
        _dlgCoupleInfoRingShop.Show(false);
        _dlgMarriageRoom.Show(false);
	}


    // 进入step14典雅戒指选择界面, 如果玩家已经有了结婚戒指则直接进入step2典礼场景选择.
    public void EnterStep14Rings()
    {
        bool haveSomething = false;
        // Any item of type IT_LOVETOKEN in the bag counts as having a ring.
        IvtrItem[] restrictItems = ActivityControllers.GameSingleton.GetZeroTypeBagItems().GetItemsByTemplateType(ItemType.IT_LOVETOKEN);
        if (restrictItems.Count() > 0) haveSomething = true;

        // 如果已经有了婚戒
        if (haveSomething)
        {
            // With a ring, the ring shop is skipped and the marriage-room step opens directly.
            if (null != _dlgMarriageRoom) _dlgMarriageRoom.EnterMarriageRoomUI();
        }
        else
        {
            if (null != _dlgCoupleInfoRingShop) _dlgCoupleInfoRingShop.EnterRingShopUI();
        }
    }

    // 进入step2典礼场景选择,如果玩家还没有戒指则不处理.
    public void EnterStep2RWeddingRooms()
    {
        bool haveSomething = false;
        // Same ring check as EnterStep14Rings; without a ring this method does nothing.
        IvtrItem[] restrictItems = ActivityControllers.GameSingleton.GetZeroTypeBagItems().GetItemsByTemplateType(ItemType.IT_LOVETOKEN);
        if (restrictItems.Count() > 0) haveSomething = true;

        // 如果没有戒指
        if (!haveSomething) return;

        if (null != _dlgMarriageRoom) _dlgMarriageRoom.EnterMarriageRoomUI();
    }


    // 直接打开婚礼场景选择界面
    public void ShowMarriageRoomChooseUI()
    {
        // The scene list is reloaded before the modal show; info is passed only if Show or
        // ClickMarryButton stored one.
        Hide();
        _dlgMarriageRoom.LoadSceneList();
        if (_curPlayerInfo != null)
        {
            _dlgMarriageRoom.SetInfo(_curPlayerInfo);
        }
        _dlgMarriageRoom.DoModal();
    }


    // 直接打开戒指购买界面
    public void ShowRingShopUI()
    {
        Hide();
        if (_curPlayerInfo != null)
        {
            _dlgCoupleInfoRingShop.SetInfo(_curPlayerInfo);
        }
        // The ring shop is shown non-modally, unlike the marriage-room dialog.
        _dlgCoupleInfoRingShop.Show(true);
    }


    // 点击结婚按钮相关处理
    internal void ClickMarryButton(ActivityControllers.CoupleManager.CoupleInfo info)
    {
        // Same validity check as Show.
        if (info == null || info.Partner == null || info.Partner.RoleId == 0L) return;

        if (_dlgSelf != null)
        {
            // Stored before the marry handler runs, so later ShowRingShopUI or
            // ShowMarriageRoomChooseUI calls use this couple.
            _curPlayerInfo = info;
            _dlgSelf.onButtonMarryClick(null);
        }
    }

    
    public void ShowBreak(string name)
    {
        _dlgBreak.ShowDialog(name);
    }

    public void ShowSweetEvents()
    {
        _dlgEvents.DoModal();
    }
}
