/*
 * Drives the activity screens. UIActivityRoot owns the activity list dialog, the detail dialog and
 * several helper dialogs: OnPreInit creates them, and OnPostInit binds their widgets and then
 * fetches an ActivityMainController and hands itself over through SetRoot. The controller pushes
 * data in through RefreshList, SetCurrentSelect, RefreshDetail and the other Refresh methods, and
 * the detail's claim button calls back into the controller. The remaining classes are dialogs and
 * list rows for the continuous-login awards, the hidden-shop purchase and the start-server stage
 * rewards. Each row binds its child widgets lazily on its first update and reads live state from a
 * controller, either fetched by name from UIControllerManager or reached through its parent list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LANRAREL;
using UnityEngine;
using DanceGame;
using Activities;
using ActivityControllers;
using ListItems;
using Gameplay;
using App.Layout;

/// <summary>
/// Root for the activity UI. Most methods dereference widgets bound in OnPostInit without null
/// checks, so they must not be called before OnPostInit has run.
/// </summary>
public class UIActivityRoot : MBRootBase
{
    /// <summary>
    /// Subgroups of the detail panel. All ten are looked up under the detail dialog in OnPostInit
    /// and passed to GroupLayout.ApplyLayout with indexes 1 to 10, and RefreshLayoutDetail hides
    /// all of them together.
    /// </summary>
    UICtrlGroup _grpDailyAward;
    UICtrlGroup _grpGiftCard;
    UICtrlGroup _grpinvitationCode;
    UICtrlGroup _grpAccumulate;
    UICtrlGroup ctrlgroup_sceneAward;
    UICtrlGroup ctrlgroup_upgradeAward;
    UICtrlGroup ctrlgroup_rankingList;
    UICtrlGroup ctrlgroup_divineTune;
    UICtrlGroup ctrlgroup_serialRecharge;
    UICtrlGroup ctrlgroup_blackMarketereer;//日常福利的黑市商人页面
    
    /// <summary>
    /// Seconds of fixed time gathered by FixedUpdate toward the next five-second claim check. It
    /// only grows while the detail dialog is shown with a current activity, and it is not reset
    /// when the dialog hides.
    /// </summary>
    private float count;

	UIListView  _listActivity;
	MBDlgBase	_dlgMain;
	MBDlgBase 	_dlgDetail;
	MBDlgBase   _dlgResign;
	UIContinuousLogin _dlgLogin;

	ActivityMainController 	_controller;
	/// <summary>
	/// Holds the detail dialog's widgets. It can be used only after Init is called in OnPostInit.
	/// </summary>
	ActivityDetailView m_detail = new ActivityDetailView();

    public UIActivityRoot()
    { }

    protected override void OnPreInit()
    {
        // Turns on back-button messages for the main dialog. OnPostInit handles them through
        // EventBackButton by closing both dialogs.
        _dlgMain = CreateDialog<MBDlgBase>("dialog_activity").GetComponent<MBDlgBase>();
        _dlgMain.RecieveBackButtonMessage = true;
        // Hiding the main dialog by any route also hides the detail dialog. The handler reads
        // _dlgDetail only when it fires, so the null check matters only if a hide happens before
        // the detail dialog is created a few lines below.
        _dlgMain.EventDialogHide += (MBDlgBase dlg) =>
        {
            if(_dlgDetail != null)
            {
                _dlgDetail.Show(false);
            }
        };

        // Created without keeping a reference here. UIDlgHiddenBuy, for one, hands itself to its
        // own controller in its OnPostInit.
        CreateDialog<UIStartServerStyleActivityDetailDlg>("dialog_startserveraward");

        _dlgDetail = CreateDialog<MBDlgBase>("dialog_activitydetail").GetComponent<MBDlgBase>();
        
        CreateDialog<UIDlgHiddenBuy>("dialog_invisiblePurchase");

        _dlgResign = CreateDialog<UIActivityResignDlg>("dialog_resign").GetComponent<MBDlgBase>();

        _dlgLogin = CreateDialog<UIContinuousLogin>("dialog_continuousLogin").GetComponent<UIContinuousLogin>();
    }
    
    /// <summary>
    /// Polls every five seconds of fixed time while the detail dialog is ready and visible and the
    /// controller has a current activity. It re-renders the detail only when that activity reports
    /// it can be claimed. Example: with a 0.02 s fixed step, the check runs after roughly 250
    /// qualifying steps, when count first exceeds 5, and count then restarts at 0.
    /// </summary>
    private void FixedUpdate()
    {
        if(_dlgDetail != null && _dlgDetail.IsReady && _dlgDetail.IsShow() 
            && _controller.CurrentSubController() != null
			&& _controller.CurrentSubController().GetCurrentActivity() != null)
        {
            count += Time.fixedDeltaTime;
            if(count > 5)
            {
                count = 0;
                if(_controller.CurrentSubController().GetCurrentActivity().CanClaim())
                {
                    RefreshDetail(_controller.CurrentSubController().GetCurrentActivity());
                }
                                     
            }
        }

    }
	/// <summary>
	/// Runs after OnPreInit, so both dialogs exist. m_detail.Init must come before the award list's
	/// prefab setup, because that setup reaches through m_detail. The controller is fetched and
	/// given this root last, once every widget it may refresh is bound.
	/// </summary>
	protected override void OnPostInit ()
	{
		_listActivity = _dlgMain.GetDlgItem<UIListView>("list_activityName");
		m_detail.Init(_dlgDetail);
		
		_listActivity.SetPrefabType<UIActivityListItem>("item_activityName");
		_listActivity.DefaultItemType     = "item_activityName";

		m_detail.m_listAwards.SetPrefabType<UIActivityAwardListItem>("item_award");
		m_detail.m_listAwards.DefaultItemType     = "item_award";

        // The close button hides the list and the detail together through Show(false).
        _dlgMain.GetEventHandler("Button_close").onClick = (GameObject go) =>
        {
            Show(false);
        };

		// The claim button in the detail panel does not claim anything itself. OnClickDetail asks
		// the controller to refresh its sub-panel.
		_dlgDetail.GetEventHandler("ctrlgroup_activityDetailCommon/ctrlgroup_activityReward/ctrlgroup_getreward/Button_getAward").onClick = OnClickDetail;
        

        _grpDailyAward = _dlgDetail.GetDlgItem<UICtrlGroup>("ctrlgroup_dailyLogIn");
        _grpGiftCard   = _dlgDetail.GetDlgItem<UICtrlGroup>("ctrlgroup_giftCard");
        _grpinvitationCode = _dlgDetail.GetDlgItem<UICtrlGroup>("ctrlgroup_invitationCode");
        _grpAccumulate = _dlgDetail.GetDlgItem<UICtrlGroup>("ctrlgroup_accumulate");
        
        ctrlgroup_sceneAward= _dlgDetail.GetDlgItem<UICtrlGroup>("ctrlgroup_sceneAward");
        ctrlgroup_upgradeAward= _dlgDetail.GetDlgItem<UICtrlGroup>("ctrlgroup_upgradeAward");
        ctrlgroup_rankingList = _dlgDetail.GetDlgItem<UICtrlGroup>("ctrlgroup_rankingList");
        ctrlgroup_divineTune = _dlgDetail.GetDlgItem<UICtrlGroup>("ctrlgroup_divineTune");
        ctrlgroup_serialRecharge = _dlgDetail.GetDlgItem<UICtrlGroup>("ctrlgroup_serialRecharge");
        ctrlgroup_blackMarketereer = _dlgDetail.GetDlgItem<UICtrlGroup>("ctrlgroup_mysteryshop");

        // Returns true after closing both dialogs.
        _dlgMain.EventBackButton = (MBDlgBase dlg, object[] param) => 
		{
            Show(false);
			return true;
		};
        // Passes each detail group to GroupLayout with a fixed index from 1 to 10.
        // RefreshLayoutDetail later shows only the layout that GroupLayout.CreateLayout picks for
        // an activity, so these calls must run before any detail refresh.
        GroupLayout.ApplyLayout(1, _grpGiftCard);
        GroupLayout.ApplyLayout(2, _grpDailyAward);
        GroupLayout.ApplyLayout(3, _grpinvitationCode);
        GroupLayout.ApplyLayout(4, _grpAccumulate);
        GroupLayout.ApplyLayout(5, ctrlgroup_sceneAward);
        GroupLayout.ApplyLayout(6, ctrlgroup_upgradeAward);
        GroupLayout.ApplyLayout(7, ctrlgroup_rankingList);
        GroupLayout.ApplyLayout(8, ctrlgroup_divineTune);
        GroupLayout.ApplyLayout(9, ctrlgroup_serialRecharge);
        GroupLayout.ApplyLayout(10, ctrlgroup_blackMarketereer);
        

		// Fetched by name. SetRoot gives the controller this root, so it can call the Refresh
		// methods below.
		_controller = UIControllerManager.GetUIController<ActivityMainController>("UIActivityMainController");
        _controller.SetRoot(this);
	}

	/// <summary>
	/// Shows or hides the list dialog and the detail dialog as a pair.
	/// </summary>
	public void Show(bool bShow)
	{
		_dlgMain.Show(bShow);
        _dlgDetail.Show(bShow);
    }

    /// <summary>
    /// Opens the continuous-login dialog modally.
    /// </summary>
    public void ShowContinuousLogin(bool bShow)
    {
        _dlgLogin.DoModal();
    }

	/// <summary>
	/// Hides all ten subgroups first, so that only what the returned layout shows stays visible. If
	/// CreateLayout returns null, every group stays hidden.
	/// </summary>
	public void RefreshLayoutDetail(ActivityAward obj)
	{
		_grpDailyAward.Show(false);
		_grpGiftCard.Show(false);
		_grpinvitationCode.Show(false);
		_grpAccumulate.Show(false);
            
        ctrlgroup_sceneAward.Show(false);
        ctrlgroup_upgradeAward.Show(false);
        ctrlgroup_rankingList.Show(false);
        ctrlgroup_divineTune.Show(false);
        ctrlgroup_serialRecharge.Show(false);
        ctrlgroup_blackMarketereer.Show(false);

		GroupLayout d = GroupLayout.CreateLayout(obj);

		if( d != null )
		{
			d.Show();
		}
	}

	/// <summary>
	/// Asks GroupLayout for obj's layout and refreshes the sign state only if the result is a
	/// SignStateGroup. Any other result, or null, is ignored.
	/// </summary>
	public void RefreshSignState(Activities.DailySignActivity obj)
	{
		SignStateGroup d = GroupLayout.CreateLayout(obj) as SignStateGroup;

		if( d != null )
		{
			d.RefreshSignState();
		}
	}

	/// <summary>
	/// Same pattern as RefreshSignState: only a ShoppingCartGroup result gets its store refreshed.
	/// </summary>
	public void RefreshShoppingCart(ShoppingCartInfo obj)
	{
		ShoppingCartGroup d = GroupLayout.CreateLayout(obj) as ShoppingCartGroup;
		if( d != null )
		{
			d.RefreshStore();
		}

	}


	/// <summary>
	/// Fills the detail panel for obj and then always calls RefreshLayoutDetail, even when obj is
	/// null. A null obj clears the text and the award list and hides both claim buttons and the
	/// finished marker, but it leaves the label root and list root as they were.
	/// </summary>
	public void RefreshDetail(ActivityAward obj)
	{
		if (obj == null)
		{
			m_detail.m_labelDetail.text = string.Empty;
			m_detail.m_listAwards.RemoveAll();

			ExtendedGameObject.SetActiveDeeply(m_detail.m_buttonGetAward.gameObject, false);
			ExtendedGameObject.SetActiveDeeply(m_detail.m_btnGetAward.gameObject, false);
			
			m_detail.m_objFinished.SetActive(false);
		}
		else
		{
            // The template's is_show_detail flag decides whether the description root is shown and
            // filled.
            if (obj.Template.is_show_detail)
            {
                m_detail.m_objLabelRoot.SetActive(true);
                m_detail.m_labelDetail.text = obj.Template.detail_desc;
            }
            else
            {
                m_detail.m_objLabelRoot.SetActive(false);
            }
         

            // When is_show_awardlist is false, only the list root is hidden. The claim buttons and
            // the finished marker keep whatever state the previous refresh left.
            if (obj.Template.is_show_awardlist)
            {
                //显示奖励列表
                m_detail.m_objListRoot.SetActive(true);
                // The award list is cleared and rebuilt from GetAwards on every refresh, including
                // each five-second refresh from FixedUpdate.
                m_detail.m_listAwards.RemoveAll();
                List<AwardEntry> list = obj.GetAwards();
                for (var i = 0; i < list.Count; i++)
                {
                    m_detail.m_listAwards.AddItem(new ActivityEntryAlt() { activityAlt = list[i] });
                }

                // set_Btn_visible controls only the button's background, through
                // UIHelper.SetBackgroundActive. disable_btn swaps the button label for the
                // finished marker. Both keep their defaults, background shown and label shown,
                // except when detailInterface is 0.
                bool set_Btn_visible = true;
				bool disable_btn = false;
                // When detailInterface is 1, the primary claim button is always shown with the
                // template's caption, whatever the award's state.
                if (obj.Template.detailInterface==1)
                {
                    ExtendedGameObject.SetActiveDeeply(m_detail.m_buttonGetAward.gameObject, true);
                    ExtendedGameObject.SetActiveDeeply(m_detail.m_btnGetAward.gameObject, false);
                    m_detail.m_buttonGetAward.transform.Find("Label").GetComponent<UILabel>().text = obj.Template.detail_button_name;

                }
                else if (obj.Template.detailInterface == 0)
                {
                    ExtendedGameObject.SetActiveDeeply(m_detail.m_buttonGetAward.gameObject, true);
                    ExtendedGameObject.SetActiveDeeply(m_detail.m_btnGetAward.gameObject, false);
                    m_detail.m_buttonGetAward.transform.Find("Label").GetComponent<UILabel>().text = obj.Template.detail_button_name;

                    // When detailInterface is 0, the state picks the look. Completed keeps the
                    // background. Pending hides the background and shows the finished marker in
                    // place of the label. None hides the background but keeps the label. Example:
                    // a Pending award gives set_Btn_visible false and disable_btn true.
                    switch (obj.GetState())
                    {
                        case AwardEntry.AwardState.Completed:
                            set_Btn_visible = true;
                            break;
                        case AwardEntry.AwardState.Pending:
                            set_Btn_visible = false;
							disable_btn = true;
							break;
                        case AwardEntry.AwardState.None:
                            set_Btn_visible = false;
                            break;
                    }
                }
                else
                {
                    // Any other detailInterface value hides both buttons. The label and background
                    // updates below still run on the hidden button.
                    ExtendedGameObject.SetActiveDeeply(m_detail.m_buttonGetAward.gameObject, false);
                    ExtendedGameObject.SetActiveDeeply(m_detail.m_btnGetAward.gameObject, false);
                }



				// Runs for every detailInterface value, so the finished marker is shown only in
				// the Pending case above.
				if(disable_btn)
				{
					m_detail.m_buttonGetAward.transform.Find("Label").gameObject.SetActive(false);
					m_detail.m_objFinished.SetActive(true);
				}
				else
				{
					m_detail.m_buttonGetAward.transform.Find("Label").gameObject.SetActive(true);
					m_detail.m_objFinished.SetActive(false);             
				}

				UIHelper.SetBackgroundActive(m_detail.m_buttonGetAward.gameObject, set_Btn_visible);
                

            }
            else
            {
                //隐藏奖励列表
                m_detail.m_objListRoot.SetActive(false);    
            }
		}

		RefreshLayoutDetail(obj);
	}

	/// <summary>
	/// If List is null, refresh current List
	/// </summary>
	public void RefreshList(List<ActivityAward> list)
	{
		// A non-null list replaces every row with one ActivityEntry per activity, in order; an
		// empty list leaves the view empty. Null keeps the existing rows and only calls Refresh on
		// each one, so their data objects stay the same.
		if (list != null)
		{
			_listActivity.RemoveAll();
			
			for (int i = 0; i < list.Count; ++i)
			{
				_listActivity.AddItem(new ActivityEntry() { activity = list[i] });
			}
		}
		else
		{
			for (int i = 0; i < _listActivity.Length; ++i)
			{
				_listActivity[i].Refresh();
			}
		}	
	}

	/// <summary>
	/// Select a item on list view. If the id is -1, unselect all items
	/// </summary>
	public void SetCurrentSelect(int id)
	{
		// Only touches rows whose selection differs from the wanted state. Example: with rows for
		// ids 3, 5 and 7 where 3 is selected, SetCurrentSelect(5) deselects 3 and selects 5. An id
		// that matches no row deselects all rows. Each row's data must be an ActivityEntry.
		for (int i = 0; i < _listActivity.Length; ++i)
		{
			if (((_listActivity[i].GetData() as ActivityEntry).activity.Template.id==id) && !_listActivity[i].IsSelect())
			{
				_listActivity[i].SetSelect(true);
			}
			else if (((_listActivity[i].GetData() as ActivityEntry).activity.Template.id != id) && _listActivity[i].IsSelect())
			{
				_listActivity[i].SetSelect(false);
            }
		}
	}

	/// <summary>
	/// Used when open ui. Auto Jump to selected on list view
	/// </summary>
	public void JumpToSelectedActivity()
	{
		StartCoroutine (CoJumpToSelectedActivity ());
	}

	/// <summary>
	/// Waits three frames before scanning. It then scrolls to the first selected row with
	/// MoveToItem at 0.5, 0.5 and clamps the scroll inside the clip panel. If no row is selected,
	/// it does nothing.
	/// </summary>
	private IEnumerator CoJumpToSelectedActivity()
	{
		yield return null;
		yield return null;
		yield return null;

		for (int i = 0; i < _listActivity.Length; ++i)
		{
			if(_listActivity[i].IsSelect())
			{
				_listActivity.MoveToItem(i,0.5f,0.5f);
				_listActivity.RestrictPosInClipPanel(true, true, true,false);
				yield break;
			}
		}
	}

	private void OnClickDetail(GameObject go)
	{
		_controller.RefreshSubPanel();
	}
    /// <summary>
    /// Forwards to the continuous-login dialog, where day_number counts from 1.
    /// </summary>
    internal void RefreshAccumulateLogin(int day_number)
    {
        _dlgLogin.RefreshAccumulateLogin(day_number);
    }

    internal bool IsContinuousLoginShow()
    {
        return _dlgLogin.IsShow();
    }
}





/// <summary>
/// Modal list of seven daily continuous-login rewards. The rows are rebuilt each time the dialog is
/// shown, and single rows are refreshed by day through RefreshAccumulateLogin.
/// </summary>
public class UIContinuousLogin : MBDlgBase
{
    public const string DialogName = "dialog_continuousLogin";

    private UIListView list_continuousLogin;
    private UIImageButton Button_cancel;
    protected override void OnPostInit()
    {
        _InitUIComponent();
        _RegisterEvent();
    }
    private void _InitUIComponent()
    {
        list_continuousLogin = GetDlgItem<UIListView>("ctrlgroup_catalog/list_continuousLogin");
        list_continuousLogin.DefaultItemType = "item_continuousLogin";
        list_continuousLogin.SetPrefabType<UIContinuousLoginItem>("item_continuousLogin");
        Button_cancel= GetDlgItem<UIImageButton>("ctrlgroup_catalog/Button_cancel");
    }
    private void _RegisterEvent()
    {
        // Uses +=, so this runs once, from OnPostInit, to avoid stacking handlers. Cancel just
        // hides the dialog.
        UIEventListener.Get(Button_cancel.gameObject).onClick += (GameObject g)=>{
           this.Show(false);
        };
    }
    protected override void OnShowDialog()
    {
        list_continuousLogin.RemoveAll();
        var continuousLoginAwards = Metadata.Config.Item<Metadata.ContinuousLoginAwards>();
        int[][] counts;
        int[][] awards;

        // Gender 0 reads the male tables and any other value reads the female ones. Each table
        // needs at least seven entries, one per row, or the loop below throws an index exception.
        if (LocalPlayer.GetInstance().CurrentGender() == 0)
        {
            counts =continuousLoginAwards.counts_male;
            awards= continuousLoginAwards.awards_male;
        }
        else
        {
            counts = continuousLoginAwards.counts_female;
            awards = continuousLoginAwards.awards_female;
        }
        for (int i = 0; i < 7; i++)
        {
            list_continuousLogin.AddItem(new ContinuousLoginData() { counts = counts[i],awards=awards[i] });
        }
      
    }
    public void RefreshAccumulateLogin(int day_number)
    {
        // day_number counts from 1: day 1 refreshes row 0 and day 7 refreshes row 6. Values
        // outside 1 to 7 fall outside the seven rows.
        list_continuousLogin[day_number-1].Refresh();
    }

}
/// <summary>
/// Row for one day of continuous login. Its position in the list is the day index, with 0 meaning
/// day one.
/// </summary>
public class UIContinuousLoginItem : UIListItemBase
{
    #region UI
    RankingAward[] awards;
    GameObject[] Labels;
    GameObject Button_canGet;
    GameObject cannotGet;
    GameObject haveGot;
    #endregion
    void FindUI()
    {
        // Binds once. awards stays null until the first update, and after that the components and
        // the click handler are reused for the row's lifetime.
        if (awards==null)
        {
           awards=new RankingAward[]
           {
               transform.Find("award/awardOne").gameObject.AddComponent<RankingAward>(),
               transform.Find("award/awardTwo").gameObject.AddComponent<RankingAward>(),
               transform.Find("award/awardThree").gameObject.AddComponent<RankingAward>(),
               transform.Find("award/awardFour").gameObject.AddComponent<RankingAward>()
            };
            Labels=new GameObject[]
            {
                transform.Find("label/Label_dayOne").gameObject,
                transform.Find("label/Label_dayTwo").gameObject,
                transform.Find("label/Label_dayThree").gameObject,
                transform.Find("label/Label_dayFour").gameObject,
                transform.Find("label/Label_dayFive").gameObject,
                transform.Find("label/Label_daySix").gameObject,
                transform.Find("label/Label_daySeven").gameObject
            };
            Button_canGet=transform.Find("button/Button_canGet").gameObject;
            cannotGet=transform.Find("button/can'tGet").gameObject;
            haveGot=transform.Find("button/haveGot").gameObject;
            // Claiming sends the row position plus one as the day number, so row 2 requests day 3.
            UIEventListener.Get(Button_canGet).onClick = (g) =>
            {
                ProtocolSender.SendCommand(new LANRAREL.AccumulateLoginObtainReward()
                {
                    day_number = (byte)(Proxy.PosIndex() + 1)
                });
            };

        }
    }

    protected override void OnUpdateItem(ListItemData d)
    {
        var itemData = d as ContinuousLoginData;
        if (itemData != null&&Proxy!=null)
        {
            
            FindUI();
            // Shows only the day label that matches this row's position.
            for (int i=0;i<7;i++)
            {
                NGUITools.SetActive(Labels[i], Proxy.PosIndex()==i);
            }
            // At most four awards are shown, and extra config entries are ignored. counts is
            // indexed with the same i, so it needs at least as many entries as the awards shown.
            int awardsCount = itemData.awards == null ? 0 : itemData.awards.Length;
            //奖励最多4个
            if (awardsCount > 4)
            {
                awardsCount = 4;
            }
            NGUITools.SetActive(awards[0].gameObject, awardsCount>0);
            NGUITools.SetActive(awards[1].gameObject, awardsCount > 1);
            NGUITools.SetActive(awards[2].gameObject, awardsCount > 2);
            NGUITools.SetActive(awards[3].gameObject, awardsCount > 3);
            for (int i = 0; i < awardsCount; i++)
            {
                awards[i].SetItem(itemData.awards[i], itemData.counts[i]);
            }
            var ctrl = UIControllerManager.GetUIController<ActivityMainController>("UIActivityMainController");
            int count = 0;
            // Counts how many of the low seven bits of login_status are set. A row is reachable if
            // its position is below that count, no matter which bits are set. Example:
            // login_status 0b0000101 gives count 2, so rows 0 and 1 can be claimed or are already
            // claimed, and rows 2 to 6 show the cannot-get marker.
            for (int i = 0; i < 7;++i )
            {
                if ((ctrl.GetAccumulateStatus().login_status & (1 << i)) != 0)
                {
                    count++;
                }
            }
            if (Proxy.PosIndex() >= count)
            {
                NGUITools.SetActive(Button_canGet, false);
                NGUITools.SetActive(cannotGet, true);
                NGUITools.SetActive(haveGot, false);
            }
            else
            {
                // Bit PosIndex of reward_status marks the day as already claimed. For example,
                // reward_status 1 marks only row 0 as claimed.
                bool hasGot = ((ctrl.GetAccumulateStatus().reward_status & (1 << Proxy.PosIndex())) != 0);
                NGUITools.SetActive(Button_canGet, !hasGot);
                NGUITools.SetActive(cannotGet, false);
                NGUITools.SetActive(haveGot, hasGot);
            }
        }
    }
}
#region dialogdetailitem
/// <summary>
/// Row in the hidden-buy dialog for one payment option, showing the cost and the balance left after
/// paying. Its list's Controller must be the HiddenBuyController, which UIDlgHiddenBuy assigns.
/// </summary>
public class UICostDataItem : UIListItemBase
{
    UICheckbox check;
    UILabel Label_currency;
    UILabel Label_currencyNeed;
    UISprite Sprite_G;
    UISprite Sprite_GNeed;

    void FindUI()
    {
        if (Label_currency == null)
        {
            Label_currency=transform.Find("Label_currency").GetComponent<UILabel>();
            Label_currencyNeed = transform.Find("Label_currencyNeed").GetComponent<UILabel>();
            Sprite_G = transform.Find("Sprite_G").GetComponent<UISprite>();
            Sprite_GNeed = transform.Find("Sprite_GNeed").GetComponent<UISprite>();
            check = transform.Find("Checkbox").GetComponent<UICheckbox>();
            // Clicking either the row or its checkbox selects this row's item in the controller.
            // The checked state is drawn back in OnUpdateItem.
            UIEventListener.Get(gameObject).onClick=UIEventListener.Get(transform.Find("Checkbox").gameObject).onClick= (GameObject go) =>
            {
                (Parent.Controller as HiddenBuyController).SelectItem(Proxy.GetData() as HiddenBuyController.HiddenBuyItem);
            };

           
        }
    }

    protected override void OnUpdateItem(ListItemData d)
    {
        var Data = d as HiddenBuyController.HiddenBuyItem;
        if (Data != null&&Proxy!=null)
        {
            FindUI();
            // The total cost is unit price times the item's count times the chosen buy count.
            // Example: price 10, count 2 and buy count 3 give 60; with 50 of that currency, the
            // balance label reads -10 in red.
            int needNumber = Data.Item.Price1 * Data.count* (Parent.Controller as HiddenBuyController).GetBuyCount();
            int currencyNumber = LocalPlayer.GetInstance().GetMoneyAmount(Data.Item.MoneyType);
            Label_currency.text =(currencyNumber - needNumber).ToString();
            Label_currencyNeed.text=needNumber.ToString();
            if (needNumber > currencyNumber)
            {
                Label_currency.color = Color.red;
            }
            else
            {
                Label_currency.color = Color.white;
            }
            UIHelper.SetMoneyIcon(Data.Item.MoneyType, Sprite_G);
            UIHelper.SetMoneyIcon(Data.Item.MoneyType, Sprite_GNeed);
            // The checkbox is checked only when the controller's selected item is this row's data;
            // every other row is reset.
            if ((Parent.Controller as HiddenBuyController).GetSelectedItem() == Proxy.GetData())
            {
                check.isChecked = true;
            }
            else
            {
                check.Reset();
            }
        }
    }
}
#endregion

#region UIHiddenBuyController

/// <summary>
/// 隐藏商店兑换购买
/// </summary>
public class UIDlgHiddenBuy : MBDlgBase
{

    /// <summary>
    /// Set at the end of OnPostInit. OnHideDialog guards against it still being unset.
    /// </summary>
    HiddenBuyController _controller;

    UIListView _listCost;
    UILabel _inputCount;
    UILabel _labelTitle;
    UILabel _labelNumberDesc;

    UILabel _labelButton;

    protected override void OnPostInit()
    {
        _labelTitle = GetDlgItem<UILabel>("ctrlgroup_content/Label_title");
        _labelNumberDesc = GetDlgItem<UILabel>("ctrlgroup_content/Label_content");
        _labelButton = GetDlgItem("ctrlgroup_content/Button_buy").transform.Find("Label").GetComponent<UILabel>();
        _listCost = GetDlgItem<UIListView>("ctrlgroup_content/list_chooseCurrency");
        _inputCount = GetDlgItem<UILabel>("ctrlgroup_content/ctrlgroup_quickBuyItem/Label");
        _listCost.DefaultItemType = "item_currencyType";
        _listCost.SetPrefabType<UICostDataItem>("item_currencyType");

        // Buy calls the controller's Name method and cancel asks the controller to close. Plus and
        // minus pass the current buy count, one up or one down, to SetBuyCount.
        GetEventHandler("ctrlgroup_content/Button_buy").onClick = (GameObject go) => 
        {
            _controller.Name();

        };
        GetEventHandler("ctrlgroup_content/Button_cancel").onClick=(GameObject go) => {
            _controller.SetOpen(false);
        };
        GetEventHandler("ctrlgroup_content/ctrlgroup_quickBuyItem/Button_add").onClick=(GameObject go) => { 
            _controller.SetBuyCount(_controller.GetBuyCount()+1);
        };
        GetEventHandler("ctrlgroup_content/ctrlgroup_quickBuyItem/Button_minus").onClick = (GameObject go) =>
        {
            _controller.SetBuyCount(_controller.GetBuyCount() - 1);
        };

        // Giving the list the controller lets each UICostDataItem reach it through
        // Parent.Controller. SetDialog hands this dialog to the controller.
        _controller = UIControllerManager.GetUIController<HiddenBuyController>("UIHiddenBuyController");
        _listCost.Controller = _controller;
        _controller.SetDialog(this);
    }
    protected override void OnHideDialog()
    {
        if (_controller != null)
        {
            _controller.StartRoutine();
        }
    }
     

    /// <summary>
    /// Syncs the cost list with the controller's items. Rows whose data is no longer in GetItems
    /// are removed, items already bound to a row are refreshed in place, and the rest are appended.
    /// Returns early if it is called before OnPostInit has bound the list.
    /// </summary>
    public void RefreshUI()
    {
        if (_listCost == null)
        {
            return;
        }
        for (int i = 0; i < _listCost.Length; ++i)
        {
            if (!_controller.GetItems().Contains(_listCost[i].GetData() as HiddenBuyController.HiddenBuyItem))
            {
                _listCost.RemoveAtOnce(i);
                // Steps back after a removal so the row that shifted into index i is checked as
                // well. Example: removing index 1 of rows A, B, C moves C to index 1, which the
                // next pass then tests.
                i--;
            }
        }
        for (int i = 0; i < _controller.GetItems().Count; ++i)
        {
            HiddenBuyController.HiddenBuyItem item = _controller.GetItems()[i];
            if (item.GetProxies().Count > 0)
            {
                item.Refresh();
            }
            else
            {
                _listCost.AddItem(item);
            }
        }
        
        _inputCount.text = _controller.GetBuyCount().ToString();
        _labelButton.text = _controller.GetHiddenWord().button_name;
        _labelTitle.text = _controller.GetHiddenWord().title;
        _labelNumberDesc.text = _controller.GetHiddenWord().number_name;
    }
}
#endregion

#region StartServerStage dialog item
/// <summary>
/// Row for one start-server stage. Rows beyond the controller's current stage show a placeholder;
/// the others show two award panels, each with two rewards and a claim button.
/// </summary>
public class UIStartServerStageItem : UIListItemBase
{
    class RewardSlot
    {
        public UILabel rewardNameLabel;
        public UITexture rewardTexture;
        public TextureLoader rewardIconLoader;
        public UILabel numberLabel;
        public UISprite itemColorSprite;
        public Transform root;

        public void Bind(Transform t)
        {
            rewardNameLabel = t.Find("Label_rewardName").GetComponent<UILabel>();
            rewardTexture = t.Find("Texture_reward").GetComponent<UITexture>();
            numberLabel = t.Find("ctrlgroup_itemNumber/Label_itemNumber").GetComponent<UILabel>();
            itemColorSprite = t.Find("Sprite_itemColor").GetComponent<UISprite>();
            root = numberLabel.transform.parent;
        }
    }

    /// <summary>
    /// Widgets for one award panel. slots[0] is bound to the normal panel and slots[1] to the elite
    /// panel, and each panel has exactly two reward slots.
    /// </summary>
    class StageSlot
    {
        public Transform Panel;
        public UILabel titleLabel;
        public UILabel conditionLabel;
        public RewardSlot[] rewardSlots = new RewardSlot[2];
        public Transform getAwardButton;
        public Transform expiredObject;
        public Transform gotObject;
        public Transform getAwardLabel;
    }

    UILabel _labelTitle;
    Transform rootDetail;
    Transform rootExpect;

    StageSlot[] slots = new StageSlot[2];

    private void FindCtrl()
    {
        // Binds once, on the first update; later updates reuse the same slots.
        if(slots[0] == null)
        {
            rootDetail = transform.Find("GameObject_award");
            rootExpect = transform.Find("GameObject_expect");

            slots[0] = new StageSlot();

            slots[0].Panel = transform.Find("GameObject_award/subdialog_normalAward");
            slots[0].titleLabel = slots[0].Panel.Find("Label_title1").GetComponent<UILabel>();
            slots[0].conditionLabel = slots[0].Panel.Find("Label_condition1").GetComponent<UILabel>();

            slots[0].rewardSlots[0] = new RewardSlot();
            slots[0].rewardSlots[0].Bind(slots[0].Panel.Find("ctrlgroup_item1"));
            slots[0].rewardSlots[1] = new RewardSlot();
            slots[0].rewardSlots[1].Bind(slots[0].Panel.Find("ctrlgroup_item2"));

            slots[0].getAwardButton = slots[0].Panel.Find("Button_getAward");
            slots[0].expiredObject = slots[0].Panel.Find("Label_expired");
            slots[0].gotObject = slots[0].Panel.Find("Label_got");

            slots[0].getAwardLabel = slots[0].getAwardButton.transform.Find("Label");

            slots[1] = new StageSlot();
            slots[1].Panel = transform.Find("GameObject_award/subdialog_eliteAward");
            slots[1].titleLabel = slots[1].Panel.Find("Label_eliteTitle").GetComponent<UILabel>();
            slots[1].conditionLabel = slots[1].Panel.Find("Label_eliteCondition").GetComponent<UILabel>();

            slots[1].rewardSlots[0] = new RewardSlot();
            slots[1].rewardSlots[0].Bind(slots[1].Panel.Find("ctrlgroup_eliteItem1"));
            slots[1].rewardSlots[1] = new RewardSlot();
            slots[1].rewardSlots[1].Bind(slots[1].Panel.Find("ctrlgroup_eliteItem2"));

            slots[1].getAwardButton = slots[1].Panel.Find("Button_getEliteAward");
            slots[1].expiredObject = slots[1].Panel.Find("Label_expired");
            slots[1].gotObject = slots[1].Panel.Find("Label_got");

            slots[1].getAwardLabel = slots[1].getAwardButton.transform.Find("Label");
            

            _labelTitle = transform.Find("Label_title").GetComponent<UILabel>();


            // The button of slots[1] passes true to JumpToStage together with the row position;
            // slots[0] passes false.
            UIEventListener.Get(slots[0].getAwardButton.gameObject).onClick = 
                (GameObject go) => { OnGetAward(0); };
            UIEventListener.Get(slots[1].getAwardButton.gameObject).onClick =
                (GameObject go) => { OnGetAward(1); };
        }


    }


    private void OnGetAward(int i)
    {
        var ctrl = UIControllerManager.GetUIController<StartServerActivityController>("UIStartServerActivityController");
        if (ctrl != null)
        {
            ctrl.JumpToStage(Proxy.PosIndex(), i == 1);
        }
    }


    /// <summary>
    /// Always reads the first two entries of meta.awards, so each package needs at least two
    /// rewards.
    /// </summary>
    private void ShowLevel(AwardEntry award, StageSlot ui)
    {
        var meta = award.Config as Metadata.ActivityAwardPackage;
        ui.titleLabel.text = AwardEntry.GetTitle(meta);
        ui.conditionLabel.text = meta.awardCondition;


        var ctrl = UIControllerManager.GetUIController<StartServerActivityController>("UIStartServerActivityController");

        StageProgress activity = null;
        if (ctrl != null)
        {
            activity = ctrl.Name();
        }
        if (meta != null && activity != null)
        {
            for (int i = 0; i < 2; i++)
            {
                ui.rewardSlots[i].rewardNameLabel.text = AwardEntry.GetTitle(meta.awards[i]);
                var item = new TextureLoader(AwardEntry.GetIconPath(meta.awards[i])); 
                ui.rewardSlots[i].rewardIconLoader = item;
                int num = AwardEntry.GetItemCount(meta.awards[i]);
                ui.rewardSlots[i].numberLabel.text = num.ToString();
                var s = ui.rewardSlots[i];

                // The texture is applied only if the slot still holds this loader and the row is
                // still bound. That way, a load started before the row was reused for other data
                // cannot overwrite the newer icon.
                item.ApplyWhenReady(ui.rewardSlots[i].rewardTexture, delegate()
                  {
                      return s.rewardIconLoader == item && Proxy != null;
                  });

                if (meta.awards[i] is Metadata.ActivityAwardItem)
                {
                    int itemid = (meta.awards[i] as Metadata.ActivityAwardItem).itemid;
                    var itemMeta = Metadata.Template.GetValue(itemid) as Metadata.IvtrItemTemplate;
                    if (itemMeta != null)
                    {
                        // The frame colour comes from the item template's name colour, looked up
                        // in Shop.mapFromColor2Sprite.
                        ui.rewardSlots[i].itemColorSprite.spriteName = Shop.mapFromColor2Sprite[ColorHelper.RestoreFromUInt(itemMeta.name_color)];
                    }
                }

            }

            // Completed and None behave alike: a stage before the current one shows expired, and
            // otherwise the claim label shows. Pending shows the got marker.
            switch (award.State)
            {
                case AwardEntry.AwardState.Completed:
                    if (activity.GetCurrentStage() > Proxy.PosIndex())
                    {
                        ui.expiredObject.gameObject.SetActive(true);
                        ui.getAwardLabel.gameObject.SetActive(false);
                        ui.gotObject.gameObject.SetActive(false);
                    }
                    else
                    {
                        ui.expiredObject.gameObject.SetActive(false);
                        ui.getAwardLabel.gameObject.SetActive(true);
                        ui.gotObject.gameObject.SetActive(false);
                    }

                    break;
                case AwardEntry.AwardState.Pending:
                    ui.expiredObject.gameObject.SetActive(false);
                    ui.getAwardLabel.gameObject.SetActive(false);
                    ui.gotObject.gameObject.SetActive(true);
                    break;
                case AwardEntry.AwardState.None:
                    if (activity.GetCurrentStage() > Proxy.PosIndex())
                    {
                        ui.expiredObject.gameObject.SetActive(true);
                        ui.getAwardLabel.gameObject.SetActive(false);
                        ui.gotObject.gameObject.SetActive(false);
                    }
                    else
                    {
                        ui.expiredObject.gameObject.SetActive(false);
                        ui.getAwardLabel.gameObject.SetActive(true);
                        ui.gotObject.gameObject.SetActive(false);
                    }

                    break;
            }

            // The button's label and background are enabled only for a completed award on the
            // current stage. For example, with current stage 2, row 2 is enabled once completed,
            // while rows 0 and 1 are not.
            if (award.IsCompleted && Proxy.PosIndex() == activity.GetCurrentStage())
            {
                UIHelper.SetChildWidgetsEnabled(ui.getAwardButton.gameObject, true, new string[] { "Label", "Background" });
            }
            else
            {
                UIHelper.SetChildWidgetsEnabled(ui.getAwardButton.gameObject, false, new string[] { "Label", "Background" });
            }
        }
    }
    
    /// <summary>
    /// Binds controls before the data check. Rows whose position is greater than the current stage
    /// show the placeholder; the current stage and earlier ones show both panels.
    /// </summary>
    protected override void OnUpdateItem(ListItemData d)
    {
        FindCtrl();
        var data = d as ActivityItemData;
        if (data != null)
        {
            var ctrl = UIControllerManager.GetUIController<StartServerActivityController>("UIStartServerActivityController");
            StageProgress activity = null;
            if (ctrl != null)
            {
                activity = ctrl.Name();
            }
            if (activity.GetCurrentStage() < Proxy.PosIndex())
            {
                rootExpect.gameObject.SetActive(true);
                rootDetail.gameObject.SetActive(false);
            }
            else
            {
                rootExpect.gameObject.SetActive(false);
                rootDetail.gameObject.SetActive(true);

                // primaryTab fills slots[1], the elite panel, and secondaryTab fills slots[0], the
                // normal panel.
                ShowLevel(data.primaryTab, slots[1]);
                ShowLevel(data.secondaryTab, slots[0]);
            }

            _labelTitle.text = data.label;
        }
    }
} 

#endregion
