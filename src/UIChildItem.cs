/*
 * A list row shows one child record on a child-info screen and turns its buttons into requests or
 * parent-screen dialogs. The first OnUpdateItem call runs FindCtrl, which finds every NGUI widget
 * and wires its click handlers. OnUpdateItem then fills the name, parents, talent, fullness, wing
 * and job-level widgets from the row's BabyDetail and sets which buttons show. Update refreshes
 * the work and release countdowns about once per second from the parent screen's selected child,
 * and it uses widgets that only exist after FindCtrl has run. Click handlers read the row's record
 * again through Proxy.GetInfo, then either call the parent UIBabyInfoRoot controller or send
 * BabyRequests and RequestSender messages.
 */
using System;
using UnityEngine;
using DanceGame;
using Activities;
using ActivityControllers;
using ListItems;
using Gameplay;


/// <summary>
/// The widget fields form three groups: the name and parent panel, the adult stage panel, and the
/// action buttons. They are all filled by FindCtrl and are null before it runs.
/// </summary>
public class UIChildItem : UIListItemBase
{
    /// <summary>
    /// FindCtrl also uses this field as its done-once flag, so it looks up and wires widgets only
    /// while this field is still null.
    /// </summary>
    private Transform   _tranfromInfo;
    private UILabel     _labelBabyName;
    private GameObject  _goFather1;
    private GameObject  _goMother1;
    private GameObject  _goFather2;
    private GameObject  _goMother2;
    private UILabel     _labelParentName1;
    private UILabel     _labelParentName2;
    private UILabel     _labelPeriod;
    private UISprite    _spriteSex;
    private GameObject  _goRename;
    private GameObject  _goFatherBelong;
    private GameObject  _goMotherBelong;
    
    /// <summary>
    /// This panel holds every adult-only widget, and OnUpdateItem shows it only when the record
    /// carries stage 4 data.
    /// </summary>
    private Transform   _tranfromStageInfo;
    private UILabel     _labelConStellation;
    private UILabel     _labelQualifyLel;
    private UISlider    _sliderQuallifyVal;
    private UILabel     _labelQualifyValCur;
    private UILabel     _labelQualifyValTotal;
    private UISlider    _sliderSatiateVal;
    private UILabel     _labelSatiateValCur;
    private UILabel     _labelSatiateValTotal;
    private UILabel     _labelWorkNum;
    /// <summary>
    /// FindCtrl binds this field and _labelWorkTiming to the same "Label_time" child, so both
    /// fields point at one label component.
    /// </summary>
    private UILabel     _labelWorkFinishCountDown;
    private UILabel     _labelAbandontCountDown;
    private UILabel     _labelWorkTiming;
    private UILabel     _labelMagicianLv;
    private UILabel     _labelDesignerLv;
    private UILabel     _labelStylistLv;
    
    /// <summary>
    /// OnUpdateItem sets the visibility of these buttons from ownership and record state. Update
    /// later switches the work and release buttons as their countdowns change.
    /// </summary>
    private GameObject  _goFoster;
    private GameObject  _goWingsChoose;
    private GameObject  _goWingsDropoff;
    private GameObject  _goWingsWear;
    private GameObject  _goFeed;
    private GameObject  _goWorkStart;
    private GameObject  _goWorkStop;
    private GameObject  _goWorkAccelerate;
    private GameObject  _goSkill;
    private GameObject  _goWorkAward;
    private GameObject  _goTakeOut;
    private GameObject  _goTakeBack;
    private GameObject  _goAbandont;
    private GameObject  _goAbandontCancel;

    //----------------------------------------------------
    private void FindCtrl()
    {
        // Unity's Transform.Find returns null when a path is missing, so the chained GetComponent
        // or gameObject access throws. _tranfromInfo would already be set at that point, so the
        // lookup would not run again.
        if (_tranfromInfo == null )
        {
            _tranfromInfo =  transform.Find("subdialog_nameInfo");
            _labelBabyName =  _tranfromInfo.Find("Label_babyname").GetComponent<UILabel>();
            _labelParentName1 =  _tranfromInfo.Find("Label_fathername").GetComponent<UILabel>();
            _labelParentName2 =  _tranfromInfo.Find("Label_mothername").GetComponent<UILabel>();
            _labelPeriod =  _tranfromInfo.Find("Label_period").GetComponent<UILabel>();
            _goFather1 =  _tranfromInfo.Find("Label_father").gameObject;
            _goFather2 =  _tranfromInfo.Find("Label_father1").gameObject;
            _goMother1 =  _tranfromInfo.Find("Label_mother").gameObject;
            _goMother2 =  _tranfromInfo.Find("Label_mother1").gameObject;
            _spriteSex =  _tranfromInfo.Find("sprite_sex").GetComponent<UISprite>();
            _goFatherBelong =  _tranfromInfo.Find("sprite_whoborn").gameObject;
            _goMotherBelong =  _tranfromInfo.Find("sprite_whoborn1").gameObject;
            _goRename =  _tranfromInfo.Find("Button_rename").gameObject;
            // onClick is assigned rather than added to. Because wiring happens only inside the
            // done-once block, each button keeps a single handler.
            UIEventListener.Get(_goRename).onClick =  this.OnModifyNameClick;

            _tranfromStageInfo = transform.Find("subdialog_otherInfo");
            _labelConStellation = _tranfromStageInfo.Find("Label_constellation").GetComponent<UILabel>();
            _sliderQuallifyVal = _tranfromStageInfo.Find("Progress_qualificationValue").GetComponent<UISlider>();
            _labelQualifyValCur = _tranfromStageInfo.Find("Progress_qualificationValue/Label_expNow").GetComponent<UILabel>();
            _labelQualifyValTotal = _tranfromStageInfo.Find("Progress_qualificationValue/Label_expTotal").GetComponent<UILabel>();
            _labelQualifyLel = _tranfromStageInfo.Find("Label_qualificationLV").GetComponent<UILabel>();
            _sliderSatiateVal = _tranfromStageInfo.Find("Progress_satiationValue").GetComponent<UISlider>();
            _labelSatiateValCur = _tranfromStageInfo.Find("Progress_satiationValue/Label_expNow").GetComponent<UILabel>();
            _labelSatiateValTotal = _tranfromStageInfo.Find("Progress_satiationValue/Label_expTotal").GetComponent<UILabel>();
            // The remaining-starts label is a child of the start button, so it is hidden whenever
            // that button is hidden.
            _labelWorkNum     = _tranfromStageInfo.Find("Button_start/Label_num").GetComponent<UILabel>();
            _labelWorkFinishCountDown = _tranfromStageInfo.Find("Label_time").GetComponent<UILabel>();
            _labelWorkTiming = _tranfromStageInfo.Find("Label_time").GetComponent<UILabel>();
            _labelMagicianLv = _tranfromStageInfo.Find("Label_magicianlv").GetComponent<UILabel>();
            _labelDesignerLv = _tranfromStageInfo.Find("Label_tailorlv").GetComponent<UILabel>();
            // _labelDesignerLv is bound to "Label_tailorlv" and _labelStylistLv to
            // "Label_designerlv". _SetBabyJobLevel writes work-level entries 1 and 2 into them in
            // that order.
            _labelStylistLv = _tranfromStageInfo.Find("Label_designerlv").GetComponent<UILabel>();
            
            _labelAbandontCountDown = _tranfromStageInfo.Find("Label_abandoncooling").GetComponent<UILabel>();
            _goFeed = _tranfromStageInfo.Find("Button_feed").gameObject;
            _goFoster = _tranfromStageInfo.Find("Button_culture").gameObject;
            _goWorkStart = _tranfromStageInfo.Find("Button_start").gameObject;
            _goWorkStop   = _tranfromStageInfo.Find("Button_stop").gameObject;
            _goWorkAccelerate = _tranfromStageInfo.Find("Button_accelerate").gameObject;
            _goWorkAward  = _tranfromStageInfo.Find("Button_award").gameObject;
            _goWingsChoose = _tranfromStageInfo.Find("Button_choosewings").gameObject;
            _goWingsDropoff = _tranfromStageInfo.Find("Button_dropoff").gameObject;
            _goWingsWear  = _tranfromStageInfo.Find("Button_wearwing").gameObject;
            _goSkill      = _tranfromStageInfo.Find("Button_skill").gameObject;
            _goTakeOut    = _tranfromStageInfo.Find("Button_takeOut").gameObject;
            _goTakeBack   = _tranfromStageInfo.Find("Button_back").gameObject;
            _goAbandont   = _tranfromStageInfo.Find("Button_abandonment").gameObject;
            _goAbandontCancel = _tranfromStageInfo.Find("Button_cancelAbandonment").gameObject;
            
            // Each handler reads its record at click time through Proxy.GetInfo, not from anything
            // cached here.
            UIEventListener.Get(_goFeed).onClick         = this.OnFeedClick;
            UIEventListener.Get(_goWorkStart).onClick    = this.OnWorkStartClick;
            UIEventListener.Get(_goWorkStop).onClick     = this.OnWorkStopClick;
            UIEventListener.Get(_goWorkAccelerate).onClick   = this.OnWorkAccelerateClick;
            UIEventListener.Get(_goWorkAward).onClick        = this.OnGetWorkReWardClick;
            UIEventListener.Get(_goFoster).onClick          =   this.OnFosterClick;
            UIEventListener.Get(_goWingsChoose).onClick      = this.OnChooseWingClick;
            // The drop-off and wear buttons both go to OnWingUnactivateClick. That handler uses
            // unactive_wing to choose between deactivating a wing and reactivating one.
            UIEventListener.Get(_goWingsDropoff).onClick     = this.OnWingUnactivateClick;
            UIEventListener.Get(_goWingsWear).onClick      = this.OnWingUnactivateClick;
            UIEventListener.Get(_goSkill).onClick            = this.OnOpenBabySkill;
            UIEventListener.Get(_goTakeOut).onClick          = this.OnTackOutClick;
            UIEventListener.Get(_goTakeBack).onClick        = this.OnTackBackClick;
            UIEventListener.Get(_goAbandont).onClick        = this.OnAbandonClick;
            UIEventListener.Get(_goAbandontCancel).onClick  = this.OnCancelAbandonClick;
        }
    }

    //按钮抬起事件
    public void OnButtonClick(GameObject go)
    {
        Debug.Log("------Button : " + go.name + "------");
    }

    //修改宝宝名称
    public void OnModifyNameClick(GameObject go)
    {
        // The row's current data is read again on each click, so the rename acts on whatever
        // record the row holds at that moment.
        BabyManager.BabyDetail curBabyDetailData = Proxy.GetInfo() as BabyManager.BabyDetail;
        // The cast gives null for children not in the adult stage, and for them the
        // release-pending check is skipped.
        var stage4Info = curBabyDetailData.baby_data as LANRAREL.Rpcdata.GBabyStage4Info;
        // A child with a nonzero delete_time is counting down to release, so renaming is refused
        // with a hint.
        if (stage4Info != null && stage4Info.delete_time>0)
        {
            SysMessageController.Popup(BabyManager.BabyConfig2.baby_delete_hint, PopupMessage.MessageBoxStyle.Default);
            return;
        }
        // Renaming only proceeds when TryPromptHornPurchase returns false; a true result stops
        // here after its own purchase prompt for the rename card.
        if (curBabyDetailData.brief_info != null && !FastBuyController.TryPromptHornPurchase(BabyManager.BabyConfig2.reNameCardId, 1))
        {
            // The callback below captures this brief info, so the id sent is the one present when
            // the dialog opened.
            LANRAREL.Rpcdata.CBabyBriefInfo brief_info = curBabyDetailData.brief_info;
            // The same display-name helper feeds the name label, so the dialog starts with the
            // text the player already sees.
            string curName = BabyManager.get_display_name(brief_info.name.ToString(),brief_info.gender);
            UIBabyInfoRoot pctrl = this.Parent.Controller as UIBabyInfoRoot;
            // The parent controller owns the rename dialog and invokes the delegate with the
            // entered text.
            pctrl.OnOpenNameModifyDlg(curName, delegate(string newName )
            {
                // Names failing the role-name rules are dropped silently and no request is sent.
                if( RoleCreator.IsNameValid(newName) )
                {
                    // Only the request is sent here, and the name label is not changed locally.
                    BabyRequests.reqModifyBabyName(brief_info.id, newName);
                }
            });
        }
    }
    public void OnFeedClick(GameObject go)
    {
        BabyManager.BabyDetail curBabyDetailData = Proxy.GetInfo() as BabyManager.BabyDetail;
        if( curBabyDetailData != null )
        {
            UIBabyInfoRoot pctrl = this.Parent.Controller as UIBabyInfoRoot;
            // The parent receives the child id and its current stage, so it can open the view that
            // matches that stage.
            pctrl.OpenForGetStageInfo(curBabyDetailData.brief_info.id, curBabyDetailData.detail_in_stage);
        }
    }
    public void OnFosterClick(GameObject go)
    {
        BabyManager.BabyDetail curBabyDetailData = Proxy.GetInfo() as BabyManager.BabyDetail;
        if (curBabyDetailData != null)
        {
            UIBabyInfoRoot pctrl = this.Parent.Controller as UIBabyInfoRoot;
            // No record data is passed; the parent opens its foster dialog on its own state. The
            // null check only makes sure a record exists.
            pctrl.OpenBabyFosterDlg();
        }
    }
    public void OnChooseWingClick(GameObject go)
    {
        BabyManager.BabyDetail curBabyDetailData = Proxy.GetInfo() as BabyManager.BabyDetail;
        if (curBabyDetailData != null)
        {
            UIBabyInfoRoot pctrl = this.Parent.Controller as UIBabyInfoRoot;
            // This button always opens the wing chooser, unlike the wear and drop-off buttons,
            // which may toggle directly.
            pctrl.ShowChooseWingDlg(true);
        }
    }
    //休眠/唤醒翅膀
    public void OnWingUnactivateClick(GameObject go)
    {
        BabyManager.BabyDetail curBabyDetailData = Proxy.GetInfo() as BabyManager.BabyDetail;
        if (curBabyDetailData != null && curBabyDetailData.baby_data != null)
        {
            // For non-adult records the cast gives null, and the click then has no effect.
            var stage4Info = curBabyDetailData.baby_data as LANRAREL.Rpcdata.GBabyStage4Info;
            if (stage4Info != null)
            {
                // When no wing is deactivated and wingid has more than one bit set (x & (x-1)
                // nonzero), several wings are owned, so the player must choose one in the dialog
                // instead of toggling directly.
                if (stage4Info.unactive_wing == 0 && (stage4Info.wingid & (stage4Info.wingid - 1)) > 0)
                {
                    UIBabyInfoRoot pctrl = this.Parent.Controller as UIBabyInfoRoot;
                    pctrl.ShowChooseWingDlg(true);
                }
                else
                {
                    // With one bit set, the wing index sent is log2(wingid)+1, e.g. wingid 8 gives
                    // 3+1 = 4; sending 0 reactivates when a wing is currently deactivated. The
                    // double log can round down for large powers of two, so keep wingid single-bit
                    // here.
                    RequestSender.SendBabyTalentWingUnactivate(stage4Info.id, stage4Info.unactive_wing == 0 ?
                                                  ((int)(Math.Log(stage4Info.wingid) / Math.Log(2)) + 1) : 0);
                }
            }
        }
    }

    //开始工作
    public void OnWorkStartClick(GameObject go)
    {
        BabyManager.BabyDetail curBabyDetailData = Proxy.GetInfo() as BabyManager.BabyDetail;
        if (curBabyDetailData != null)
        {
            // Non-adult records give null here and skip the fullness check.
            var stage4Info = curBabyDetailData.baby_data as LANRAREL.Rpcdata.GBabyStage4Info;
            if (stage4Info != null)
            {
                // A child with no fullness left cannot start work; other stages (stage4Info null)
                // go straight to the request.
                if (stage4Info.energy_value <= 0)
                {
                    SysMessageController.Popup(BabyManager.BabyConfig2.Hungry2Work, PopupMessage.MessageBoxStyle.Default);
                    return;
                }
            }
            // The 2 passed here selects the start-work request variant.
            RequestSender.SendBabyWorkInfoGet(curBabyDetailData.brief_info.id, 2);
        }
    }
    //结束工作
    public void OnWorkStopClick(GameObject go)
    {
        BabyManager.BabyDetail curBabyDetailData = Proxy.GetInfo() as BabyManager.BabyDetail;
        if (curBabyDetailData != null)
        {
            // Opening the dialog sends nothing; the stop request goes out only from its OK
            // callback.
            PopupMessage ud = SysMessageController.Popup(BabyManager.BabyConfig2.StopMyWorkHint, 
                PopupMessage.MessageBoxStyle.Confirm, true);
            // The child captured here is the one current when the dialog opened, so confirming
            // later still stops that same child.
            ud.OnOk += delegate (MessageContext userdata) 
            {
                BabyRequests.reqStopBabyWork(curBabyDetailData.brief_info.id);
            };        
        }
    }
    public void OnWorkAccelerateClick(GameObject go)
    {
        BabyManager.BabyDetail curBabyDetailData = Proxy.GetInfo() as BabyManager.BabyDetail;
        if (curBabyDetailData != null)
        {
            // A null working_info means there is no running job, so no charge dialog opens.
            LANRAREL.Rpcdata.GBabyWorkInfo workingInfo = curBabyDetailData.working_info;
            if (workingInfo != null)
            {
                string strHint = BabyManager.BabyConfig2.workSpaceUpdateCharge;
                // Adding 59 before dividing by 60 rounds the remaining seconds up to whole
                // minutes, e.g. 61 seconds left gives 120/60 = 2 minutes charged, 1 second left
                // gives 1 minute.
                int remainTime = workingInfo.work_end_time - Game.Instance.CurrentTimeServer + 59;
                // The cost shown is only a hint built on the client clock; the request sent on OK
                // carries just the child id, so the charged amount is decided by the server.
                int remainCost = (remainTime / 60) * BabyManager.BabyConfig2.CashPerMin4BabyWorkAcc;
                // The config string's {0} placeholder receives the computed cost.
                strHint = string.Format(strHint, remainCost);               
                PopupMessage ud = SysMessageController.Popup(strHint,
                    PopupMessage.MessageBoxStyle.Confirm, true);
                // The OK callback captures the record read at click time, as the stop handler
                // does.
                ud.OnOk += delegate(MessageContext userdata)
                {
                    BabyRequests.reqAccBabyWork(curBabyDetailData.brief_info.id);
                };
                
            }
        }
    }
    public void OnGetWorkReWardClick(GameObject go)
    {
        BabyManager.BabyDetail curBabyDetailData = Proxy.GetInfo() as BabyManager.BabyDetail;
        // Only a pending award (state 1) triggers a claim request.
        if (curBabyDetailData != null && curBabyDetailData.awardState == 1 )
        {
            BabyRequests.reqGetWorkReward(curBabyDetailData.brief_info.id);
            // The award flag is cleared and the button dimmed right after sending, so a second
            // click before the server replies does not send a second claim.
            curBabyDetailData.awardState = 0;
            // go is the clicked award button. OnUpdateItem sets its background again from
            // awardState the next time the row refreshes.
            UIHelper.SetBackgroundActive(go, false );
        }
    }
    public void OnOpenBabySkill(GameObject go)
    {
        BabyManager.BabyDetail curBabyDetailData = Proxy.GetInfo() as BabyManager.BabyDetail;
        if (curBabyDetailData != null)
        {
            // The skill screen is looked up by name; if that lookup gives null, the click does
            // nothing.
            BabySkillController pctrl = UIControllerManager.GetUIController< BabySkillController >(
                "UIBabySkillController");
            if (pctrl != null)
            {
                // The target id is set before StartRoutine so the routine opens on this child.
                pctrl.PendingTargetId = curBabyDetailData.brief_info.id;
                pctrl.StartRoutine();
            }
        }
    }
    public void OnAbandonClick(GameObject go)
    {
        // Releasing always asks for confirmation first; the child is looked up again when OK is
        // pressed, not when the button was clicked.
        SysMessageController.Popup(BabyManager.BabyConfig2.abandon_hint, PopupMessage.MessageBoxStyle.Confirm, true).
            OnOk += _OnClick_AbandonBaby;
        
    }
    void _OnClick_AbandonBaby(MessageContext userdata)
    {
        BabyManager.BabyDetail curBabyDetailData = Proxy.GetInfo() as BabyManager.BabyDetail;
        if( curBabyDetailData != null )
        {
            // true asks the server to start the release countdown; OnCancelAbandonClick sends
            // false to cancel it.
            RequestSender.SendBabyDelete(curBabyDetailData.brief_info.id, true);
        }
    }
    public void OnCancelAbandonClick(GameObject go)
    {
        BabyManager.BabyDetail curBabyDetailData = Proxy.GetInfo() as BabyManager.BabyDetail;
        if (curBabyDetailData != null)
        {
            // This sends the same delete request as _OnClick_AbandonBaby with the flag false, and
            // no confirmation is asked.
            RequestSender.SendBabyDelete(curBabyDetailData.brief_info.id, false);
        }
    }
    public void OnTackOutClick(GameObject go)
    {
        // Taking the child out is left entirely to the parent controller, and no record check is
        // made here.
        UIBabyInfoRoot pctrl = this.Parent.Controller as UIBabyInfoRoot;
        if( null != pctrl )
        {
            pctrl.OnTackOutBaby();
        }

    }
    public void OnTackBackClick(GameObject go)
    {
        UIBabyInfoRoot pctrl = this.Parent.Controller as UIBabyInfoRoot;
        if( null != pctrl )
        {
            pctrl.OnTackBackBaby();
        }
        
    }
    //-------------------------------------------
    //更新界面[子界面继承父界面]
    protected override void OnUpdateItem(ListItemData info)
    {
        // FindCtrl must run before any widget field is touched below; after the first call it
        // returns at once.
        FindCtrl();
        // info is the data being bound now, while the click handlers later read the same kind of
        // record through Proxy.GetInfo.
        BabyManager.BabyDetail detailBabyData = info as BabyManager.BabyDetail;
        // When the row is unbound, has a negative index or holds other data, nothing is changed
        // and the widgets keep their previous state.
        if (Proxy != null && Proxy.GetIndex() >= 0 && detailBabyData != null)
        {
            BabyManager babyManager = BabyManager.Instance();

            // Only the signed-in player's own children get the action buttons; viewing another
            // player's children hides every control.
            if (babyManager.focusRoleId == LocalPlayer.GetInstance().GetId())
            {                
                //自己能操作，如果是在界面上放生宝宝或者添加宝宝则要直接刷新数据
                NGUITools.SetActive(_goRename, true);
                // These are defaults for the player's own child. Take-out and take-back stay
                // hidden until the adult branch decides, and the work and release buttons show
                // their idle form until Update's next tick.
                NGUITools.SetActive(_goFeed, true);
                NGUITools.SetActive(_goTakeOut, false);
                NGUITools.SetActive(_goTakeBack, false);
                
                NGUITools.SetActive(_goAbandont, true);
                NGUITools.SetActive(_goAbandontCancel, false);
                NGUITools.SetActive(_labelAbandontCountDown.gameObject, false);
                
                NGUITools.SetActive(_goFoster, true);
                NGUITools.SetActive(_goWingsChoose, false);
                NGUITools.SetActive(_goWingsDropoff, false);
                NGUITools.SetActive(_goWorkAward, true);
                NGUITools.SetActive(_goSkill, true);
                NGUITools.SetActive(_goWorkStart, true);
                NGUITools.SetActive(_goWorkStop, false);
                NGUITools.SetActive(_goWorkAccelerate, false);
                NGUITools.SetActive(_labelWorkFinishCountDown.gameObject, false);               
                
            }
            else
            {                
                // For another player's child, every action button and both countdown labels are
                // hidden, so only information is shown.
                NGUITools.SetActive(_goRename, false);
                NGUITools.SetActive(_goFeed, false);
                NGUITools.SetActive(_goTakeOut, false);
                NGUITools.SetActive(_goTakeBack, false);
                NGUITools.SetActive(_goAbandont, false);
                NGUITools.SetActive(_goAbandontCancel, false);
                NGUITools.SetActive(_labelAbandontCountDown.gameObject, false);
                NGUITools.SetActive(_goFoster, false);
                NGUITools.SetActive(_goWingsChoose, false);
                NGUITools.SetActive(_goWingsDropoff, false);
                NGUITools.SetActive(_goWingsWear, false);
                NGUITools.SetActive(_goWorkAward, false);
                NGUITools.SetActive(_goWorkStart, false);
                NGUITools.SetActive(_goWorkStop, false);
                NGUITools.SetActive(_goWorkAccelerate, false);
                NGUITools.SetActive(_goSkill, false);
                NGUITools.SetActive(_goWorkStart, false);
                NGUITools.SetActive(_goWorkStop, false);
                NGUITools.SetActive(_goWorkAccelerate, false);
                NGUITools.SetActive(_labelWorkFinishCountDown.gameObject, false);  

            }
            // The stage panel starts hidden and is shown only for adult (stage 4) data below, so
            // younger children show just name and parents.
            NGUITools.SetActive(_tranfromStageInfo.gameObject, false);
            // If brief_info is null, the name, period and parent labels keep whatever they showed
            // before.
            if (detailBabyData.brief_info != null)
            {
                LANRAREL.Rpcdata.CBabyBriefInfo briefInfo = detailBabyData.brief_info;
                if (briefInfo != null)
                {                    
                    // The owner id is passed so _SetBabyParentsAndOwner can mark which parent the
                    // child belongs to.
                    _SetBabyParentsAndOwner(briefInfo.owner);
                    // briefInfo.stage is treated as 1-based by the period lookup.
                    _SetBabyNameAndGrowthPeriod(briefInfo.name.getString(), briefInfo.gender, briefInfo.stage);                    
                }
            }
            LANRAREL.Rpcdata.GBabyStage4Info stage4Info = detailBabyData.baby_data as LANRAREL.Rpcdata.GBabyStage4Info;
            if (stage4Info != null)
            {
                
                NGUITools.SetActive(_tranfromStageInfo.gameObject, true);
                // The sign name comes from indexing the horoscope table by this byte.
                _SetBabyHoroscope(stage4Info.astrology);
                // Called again with stage 4 so the adult record's name and gender override the
                // brief info set above.
                _SetBabyNameAndGrowthPeriod(stage4Info.name.getString(), stage4Info.gender, 4);
                //天赋星级
                int curLevel = 1;
                // Talent level 0 and 1 both use the first config row; higher levels use row
                // level+1, clamped to the table length, e.g. level 2 of a 5-row table uses row 3.
                if (stage4Info.talent_level > 0)
                {
                    curLevel = stage4Info.talent_level + 1;
                    if (curLevel > BabyManager.BabyConfig2.talentSetting.talentWingItems.Length)
                    {
                        curLevel = BabyManager.BabyConfig2.talentSetting.talentWingItems.Length;
                    }
                }
                // The config table must be nonempty. With zero rows, curLevel ends at 1 or is
                // clamped to 0, and either index is out of range.
                int curMaxVal = BabyManager.BabyConfig2.talentSetting.talentWingItems[curLevel - 1].talentStarMaxValue;
                // At or past the row's maximum the bar is shown full with current over current,
                // and on the last row the train button is hidden since no higher row exists.
                if (curMaxVal <= stage4Info.talent_value)
                {
                    //满级，隐藏按钮
                    if (curLevel == BabyManager.BabyConfig2.talentSetting.talentWingItems.Length &&
                       babyManager.focusRoleId == LocalPlayer.GetInstance().GetId())
                    {
                        NGUITools.SetActive(_goFoster, false);
                    }
                    // For example, talent_value 130 against a row maximum of 100 shows a full bar
                    // labelled 130 over 130.
                    _sliderQuallifyVal.sliderValue = 1;
                    _labelQualifyValCur.text = stage4Info.talent_value.ToString();
                    _labelQualifyValTotal.text = stage4Info.talent_value.ToString();
                }
                else
                {
                    //自己能操作的宝宝
                    if (babyManager.focusRoleId == LocalPlayer.GetInstance().GetId())
                    {
                        // This shows the foster button again for own children below the maximum,
                        // undoing a hide left over from an earlier binding of this reused row.
                        NGUITools.SetActive(_goFoster, true);
                    }


                    // curMaxVal is greater than talent_value here, so the ratio stays below 1; a
                    // zero maximum in config would make it NaN or infinite.
                    _sliderQuallifyVal.sliderValue = stage4Info.talent_value / (float)curMaxVal;
                    _labelQualifyValCur.text = stage4Info.talent_value.ToString();
                    _labelQualifyValTotal.text = curMaxVal.ToString();
                }
                
                if (stage4Info.talent_level > 0)
                {
                    NGUITools.SetActive(_labelQualifyLel.gameObject, (stage4Info.talent_level > 0));
                    // For example, talent_level 3 shows "LV3".
                    _labelQualifyLel.text = string.Format("LV{0}", stage4Info.talent_level);
                }
                else
                {
                    NGUITools.SetActive(_labelQualifyLel.gameObject, false);
                }
                //--------------------------
                if (babyManager.focusRoleId == LocalPlayer.GetInstance().GetId())
                {
                    // Deployment state is checked only for the player's own children, since other
                    // players' children have these buttons hidden.
                    bool bBabyOut = false;
                    // The child counts as deployed when the entity linked to the local player has
                    // this child's id.
                    if (LocalPlayer.GetInstance().RigLink() != null &&
                       ((EntityBase)LocalPlayer.GetInstance().RigLink()).GetId() == detailBabyData.brief_info.id)
                    {
                        bBabyOut = true;
                    }
                    if (bBabyOut)
                        //宝宝上阵
                    {
                        NGUITools.SetActive(_goTakeBack, true);
                        NGUITools.SetActive(_goTakeOut, false);
                        //优化场景中不显示按钮，避免太多触控
                        if (WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom ||
                            WorldBase.Current().WorldType() == Metadata.WorldType.RoleCreateRoom)
                        {
                            UIHelper.SetBackgroundActive(_goTakeBack, true);
                        }
                        else
                        {
                            UIHelper.SetBackgroundActive(_goTakeBack, false);
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(_goTakeOut, true);
                        NGUITools.SetActive(_goTakeBack, false);
                        //优化场景中不显示按钮，避免太多触控
                        if (WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom ||
                            WorldBase.Current().WorldType() == Metadata.WorldType.RoleCreateRoom)
                        {
                            UIHelper.SetBackgroundActive(_goTakeOut, true);
                        }
                        else
                        {
                            UIHelper.SetBackgroundActive(_goTakeOut, false);
                        }
                    }

                    // The wing chooser appears only once talent level is above 0.
                    if (stage4Info.talent_level > 0)
                    {
                        NGUITools.SetActive(_goWingsChoose, true);
                    }
                    else
                    {
                        NGUITools.SetActive(_goWingsChoose, false);
                    }
                    // wingid 0 means no wing owned, so both wing toggles hide; otherwise
                    // unactive_wing picks which of wear or drop-off is offered.
                    if (stage4Info.wingid == 0)
                    {
                        NGUITools.SetActive(_goWingsDropoff, false);
                        NGUITools.SetActive(_goWingsWear, false);
                    }
                    else if (stage4Info.unactive_wing == 0)
                    {
                        NGUITools.SetActive(_goWingsDropoff, false);
                        NGUITools.SetActive(_goWingsWear, true);
                    }
                    else
                    {
                        NGUITools.SetActive(_goWingsDropoff, true);
                        NGUITools.SetActive(_goWingsWear, false);
                    }

                    // The background is active exactly when awardState is 1, which is the state
                    // OnGetWorkReWardClick needs before it claims.
                    if (detailBabyData.awardState == 1)
                    {
                        UIHelper.SetBackgroundActive(_goWorkAward, true);
                    }
                    else
                    {
                        UIHelper.SetBackgroundActive(_goWorkAward, false);
                    }
                }
                //-----------------------------------
                if (BabyManager.BabyConfig2.growthMaxValues[2] <=
                    stage4Info.energy_value)
                {
                    _sliderSatiateVal.sliderValue = 1;
                    _labelSatiateValCur.text = stage4Info.energy_value.ToString();
                    _labelSatiateValTotal.text = BabyManager.BabyConfig2.growthMaxValues[2].ToString();
                }
                else
                {
                    // For example, energy 30 against a maximum of 100 gives a bar value of 0.3.
                    _sliderSatiateVal.sliderValue = stage4Info.energy_value / (float)BabyManager.BabyConfig2.growthMaxValues[2];
                    _labelSatiateValCur.text = stage4Info.energy_value.ToString();
                    _labelSatiateValTotal.text = BabyManager.BabyConfig2.growthMaxValues[2].ToString();
                }
                LANRAREL.Rpcdata.CBabyStage4ExtraInfo commonBabyData = detailBabyData.baby_common_data;
                if (commonBabyData != null)
                {                    
                    // When baby_common_data is null, the job-level labels keep their earlier text.
                    _SetBabyJobLevel(commonBabyData.work_levels);
                }               
            }
        }
    }
    //-----------------------------------
    private void _SetBabyNameAndGrowthPeriod(string strName, byte gender, int stage)
    {
        // The name label uses the same helper as the rename dialog, so both show the same form of
        // the name.
        string strDisplayName = BabyManager.get_display_name(strName, gender);
        _labelBabyName.text = strDisplayName;
        string strPicName = string.Empty;
        // Gender 0 uses one sex sprite and every other value the other, so the name is never empty
        // and the sprite is always shown.
        if (gender == 0)
        {
            strPicName = "common_sprite_a141";
        }else
        {
            strPicName = "common_sprite_a140";
        }
        _spriteSex.spriteName = strPicName;
        NGUITools.SetActive(_spriteSex.gameObject, !ExtendedString.IsNullOrEmpty(strPicName));
        // stage is 1-based; a stage of 0 or above the table length would throw here.
        _labelPeriod.text = string.Format(BabyManager.BabyConfig2.growth_period_hint, 
                                        BabyManager.BabyConfig2.baby_period_strings[stage - 1]);        
    }
    //设置宝宝星座
    private void _SetBabyHoroscope(byte astrology)
    {
        string curHoroscopeHint = string.Empty;
        // byte is never negative, so only the upper bound matters; an out-of-range value leaves
        // the sign blank.
        if (astrology >= 0 && astrology < BabyManager.BabyConfig2.horoscopeTimes.Length)
        {
            // The sign is looked up by using the astrology value directly as the table index.
            curHoroscopeHint = BabyManager.BabyConfig2.horoscopeTimes[astrology].horoscope_name;
        }
        _labelConStellation.text =  curHoroscopeHint;
    }
    //设置宝宝父母和归属
    private void _SetBabyParentsAndOwner(long owner)
    {
        // The parent collection must be non-null for the chosen role, because its fields are read
        // without a check.
        BabyManager sys = BabyManager.Instance();
        BabyManager.BabyCollection parentsInfoData = null;
        // Parent data comes from the own-children collection for the local player and from the
        // searched player's collection otherwise.
        if (sys.focusRoleId == LocalPlayer.GetInstance().GetId())
        {
            parentsInfoData = sys.curBabyParentInfoData;
        }
        else
        {
            parentsInfoData = sys.searchForPeterParentInfoData;
        }
        
        // The labels reset to one father, one mother and blank names before filling, so a reused
        // row does not keep the previous child's parents.
        NGUITools.SetActive(_goFather1, true);
        NGUITools.SetActive(_goMother2, false);
        NGUITools.SetActive(_goMother1, true);
        NGUITools.SetActive(_goFather2, false);
        _labelParentName1.text = string.Empty;
        _labelParentName2.text = string.Empty;

        // With both parents named, same-gender pairs show two father or two mother labels with
        // brother on the first name line and sister on the second.
        if (!ExtendedString.IsNullOrEmpty(parentsInfoData.brother) && !ExtendedString.IsNullOrEmpty(parentsInfoData.sister))
        {
            if (parentsInfoData.brotherGender == parentsInfoData.sisterGender)
            {
                if (parentsInfoData.brotherGender == 0)
                {
                    // With two gender-0 parents, both father labels show and both mother labels
                    // hide; the else branch does the reverse for two parents of the other gender.
                    NGUITools.SetActive(_goFather2, true);
                    NGUITools.SetActive(_goMother1, false);

                }
                else
                {
                    NGUITools.SetActive(_goMother2, true);
                    NGUITools.SetActive(_goFather1, false);
                }
                _labelParentName1.text = parentsInfoData.brother;
                _labelParentName2.text = parentsInfoData.sister;
            }
            else
            {
                // For mixed genders gender 0 fills the first name line and any other gender the
                // second, regardless of which field holds the name.
                if (parentsInfoData.brotherGender == 0)
                {
                    // For example, a brother of gender 1 and a sister of gender 0 put the sister
                    // on line one and the brother on line two.
                    _labelParentName1.text = parentsInfoData.brother;
                }
                else
                {
                    _labelParentName2.text = parentsInfoData.brother;
                }

                if (parentsInfoData.sisterGender == 0)
                {
                    _labelParentName1.text = parentsInfoData.sister;
                }
                else
                {
                    _labelParentName2.text = parentsInfoData.sister;
                }
            }

        }
        else
        {
            // With only one parent named, that name goes to the line for its gender. With neither
            // named, both lines stay empty.
            if (!ExtendedString.IsNullOrEmpty(parentsInfoData.brother))
            {
                if (parentsInfoData.brotherGender == 0)
                {
                    _labelParentName1.text = parentsInfoData.brother;
                }
                else
                {
                    _labelParentName2.text = parentsInfoData.brother;
                }
            }
            else
            {
                if (!ExtendedString.IsNullOrEmpty(parentsInfoData.sister))
                {
                    if (parentsInfoData.sisterGender == 0)
                    {
                        _labelParentName1.text = parentsInfoData.sister;
                    }
                    else
                    {
                        _labelParentName2.text = parentsInfoData.sister;
                    }
                }
            }
        }

        // Both ownership markers hide first, and at most one is turned back on below.
        NGUITools.SetActive(_goFatherBelong, false);
        NGUITools.SetActive(_goMotherBelong, false);
        //设置谁最爱
        if (parentsInfoData.ownerBrother == owner)
        {
            // The marker is placed by matching the parent's name against the label text, so it
            // lands beside whichever line holds that name.
            if (parentsInfoData.brother == _labelParentName1.text)
            {
                NGUITools.SetActive(_goFatherBelong, true);
            }
            else if (parentsInfoData.brother == _labelParentName2.text)
            {
                NGUITools.SetActive(_goMotherBelong, true);
            }
        }
        else if (parentsInfoData.ownerSister == owner)
        {
            if (parentsInfoData.sister == _labelParentName1.text)
            {
                NGUITools.SetActive(_goFatherBelong, true);
            }
            else if (parentsInfoData.sister == _labelParentName2.text)
            {
                NGUITools.SetActive(_goMotherBelong, true);
            }
        }
    }
    //预留，人类工作等级
    private void _SetBabyJobLevel(LANRAREL.Common.ShortVector workLevels)
    {
        // A null list leaves all three labels unchanged.
        if (workLevels != null)
        {
            // Each job level is shown only when the server sent that many entries; missing entries
            // keep their previous text.
            if (workLevels.Count >= 1)
                _labelMagicianLv.text = string.Format("LV{0}", workLevels[0]);
            if (workLevels.Count >= 2)
                _labelDesignerLv.text = string.Format("LV{0}", workLevels[1]);
            if (workLevels.Count >= 3)
                _labelStylistLv.text = string.Format("LV{0}", workLevels[2]);
        }
    }
    //设置宝宝工作倒计时、按钮提示
    private void _RefreshBabyWorkingTime(int workEndTime, int today_work_num )
    {
        // An end time of 0 means the child is at home and may start work.
        if (workEndTime == 0)//在家
        {
            NGUITools.SetActive(_goWorkStart, true);
            NGUITools.SetActive(_goWorkStop, false);         
            NGUITools.SetActive(_goWorkAccelerate, false);
            NGUITools.SetActive(_labelWorkFinishCountDown.gameObject, false);
            // Remaining starts are clamped at 0 so over-used days never show a negative count.
            int remainNum = BabyManager.BabyConfig2.BabyWorkMaxNumberPerday - today_work_num;
            remainNum = remainNum > 0 ? remainNum : 0;            
            _labelWorkNum.text = string.Format("({0})", remainNum );
        }        
        else//工作中
        {
            NGUITools.SetActive(_goWorkStop, true);
            NGUITools.SetActive(_goWorkAccelerate, true);
            NGUITools.SetActive(_labelWorkFinishCountDown.gameObject, true);
            NGUITools.SetActive(_goWorkStart, false);
            // A past end time shows 0:0:0 until the server reports the work done.
            int nSecond = workEndTime - Game.Instance.CurrentTimeServer;
            if( nSecond < 0 )
            {
                nSecond = 0;
            }
            // Seconds split into hours, minutes and seconds, e.g. 3725 becomes 1 hour, 2 minutes,
            // 5 seconds.
            int hour = nSecond / 3600;
            nSecond = nSecond % 3600;
            int minute = nSecond / 60;
            int second =  nSecond % 60;
            // The config format string receives hour, minute and second as its three arguments.
            _labelWorkFinishCountDown.text = string.Format(BabyManager.BabyConfig2.lastTimeToWork, hour, minute, second);            
        }    
    }

    //刷新宝宝放生界面
    private void _RefreshBabyAbandonUI(int abandonTime)
    {
        // A delete time of 0 means no release is pending, so the release button shows and the
        // countdown hides.
        if (abandonTime == 0)
        {
            NGUITools.SetActive(_goAbandont, true);
            NGUITools.SetActive(_goAbandontCancel, false);
            NGUITools.SetActive(_labelAbandontCountDown.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(_goAbandont, false);
            NGUITools.SetActive(_goAbandontCancel, true);
            NGUITools.SetActive(_labelAbandontCountDown.gameObject, true);
            // The split matches the work countdown; for example, 7261 seconds becomes 2 hours, 1
            // minute and 1 second.
            int nSecond = abandonTime - Game.Instance.CurrentTimeServer;
            if (nSecond < 0)
            {
                nSecond = 0;
            }
            int hour = nSecond / 3600;
            nSecond = nSecond % 3600;
            int minute = nSecond / 60;
            int second = nSecond % 60;
            // abandon_desc receives hour, minute and second as its three arguments.
            _labelAbandontCountDown.text = string.Format(BabyManager.BabyConfig2.abandon_desc, 
                                            hour, minute, second);
        }
    }
    //-----------------------------------
    private float _lastRefreshAbandonTime;
    /// <summary>
    /// _lastRefreshAbandonTime starts at 0, so the first refresh happens on the first frame once a
    /// second has passed. Each refresh then overrides the idle work and release defaults that
    /// OnUpdateItem set.
    /// </summary>
    void Update()
    {
        // An unbound row skips all countdown work.
        if (Proxy == null)
        {
            return;
        }
        
        // Countdowns refresh at most once per second and only for the local player's own children.
        if (Time.time - _lastRefreshAbandonTime >= 1.0f && BabyManager.Instance().focusRoleId == LocalPlayer.GetInstance().GetId())
        {                        
            // Uses the parent screen's selected child, not this item's Proxy data.
            BabyManager.BabyDetail baby_detail_data = (this.Parent.Controller as UIBabyInfoRoot).curSelectedBabyDetailData;
            if (baby_detail_data != null)
            {
                
                // Only adult children have release and work timers, so other stages leave those
                // widgets as OnUpdateItem set them.
                if (baby_detail_data.detail_in_stage == BabyManager.BabyStage.STAGE_ADULT)
                {

                    if (baby_detail_data.baby_data != null)
                    {
                        var stage4Info = baby_detail_data.baby_data as LANRAREL.Rpcdata.GBabyStage4Info;
                        if (stage4Info != null)
                        {
                            // This passes the server's delete time, and 0 switches the panel back
                            // to the idle release button.
                            _RefreshBabyAbandonUI(stage4Info.delete_time);
                        }                        
                    }
                    if (baby_detail_data.working_info != null)
                    {
                        LANRAREL.Rpcdata.GBabyWorkInfo workingInfo = baby_detail_data.working_info;                        

                        // The end time decides between the idle and working layouts, and today's
                        // count feeds the remaining-starts label.
                        _RefreshBabyWorkingTime(workingInfo.work_end_time, workingInfo.today_work_num);
                    }
                    //没有工作信息允许工作
                    else
                    {
                        // With no work record no starts are counted as used, so the remaining
                        // count shows the full daily maximum.
                        _RefreshBabyWorkingTime(0, 0);
                    }                 
                    
                    
                }
                // The timer resets only when a selected child exists, so with none selected this
                // check reruns every frame.
                _lastRefreshAbandonTime = Time.time;
            }
        }       
    }

}
