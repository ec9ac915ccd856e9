/*
 * Shows one baby in an NGUI list (name, gender, growth period, parents, constellation and growth
 * progress) and turns its button clicks into server requests or calls on the parent
 * UIBabyInfoRoot. When the list binds data, OnUpdateItem first calls FindCtrl to cache the child
 * controls and attach click listeners. It then sets which buttons show, depending on whether the
 * viewed role is the local player, and fills the stage panel. Update later refreshes the abandon
 * countdown and feed cooldown about once a second, and only for the local player's own babies. The
 * click handlers and Update read the current BabyDetail through Proxy rather than a cached copy,
 * so they always act on whatever the list has bound to this item.
 */
using UnityEngine;
using LANRAREL;
using DanceGame;
using Activities;
using ActivityControllers;
using ListItems;
using Gameplay;

/// <summary>
/// List row for one BabyManager.BabyDetail. Control references start null and are filled once by
/// FindCtrl, so every path that touches a control must run after the first OnUpdateItem.
/// </summary>
public class UICradleAndInfantItem : UIListItemBase
{
    /// <summary>
    /// Controls under "subdialog_nameInfo": name, parent labels with their father/mother tags,
    /// period text, gender sprite, rename button and the two markers showing which parent owns the
    /// baby.
    /// </summary>
    Transform _tranfromInfo = null;
    UILabel _labelBabyName = null;
    GameObject _goFather1 = null;
    GameObject _goMother1 = null;
    GameObject _goFather2 = null;
    GameObject _goMother2 = null;
    UILabel _labelParentName1 = null;
    UILabel _labelParentName2 = null;
    UILabel _labelPeriod = null;
    UISprite _spriteSex = null;
    GameObject _goRename = null;
    GameObject _goFatherBelong = null;
    GameObject _goMotherBelong = null;

    /// <summary>
    /// Controls under "subdialog_otherInfo", the stage panel. OnUpdateItem shows it only when the
    /// stage info matches the Stage2 or Stage3 data type.
    /// </summary>
    Transform _tranfromStageInfo = null;
    UILabel _labelConStellation = null;
    UISlider _sliderGrowthVal = null;
    UILabel _labelGrowthValCur = null;
    UILabel _labelGrowthValTotal = null;
    UILabel _labelCoolCountDown = null;
    UILabel _labelFeedNumLeft = null;
    UILabel _labelAbandontCountDown = null;
    GameObject _goFeed = null;
    GameObject _goTakeOut = null;
    GameObject _goAbandont = null;
    GameObject _goAbandontCancel = null;
    GameObject _goCoolingDown = null;
    GameObject _goTakeBack = null;
    GameObject _goStage2Upgrade = null;
    GameObject _goStage3Upgrade = null;

    /// <summary>
    /// Looks up and caches every child control the first time it runs. _tranfromInfo works as the
    /// "already done" flag, so the click listeners are attached only once. The search paths must
    /// match the prefab hierarchy exactly, because each lookup calls GetComponent or gameObject
    /// directly on the result.
    /// </summary>
    void FindCtrl()
    {
        if (_tranfromInfo == null)
        {
            _tranfromInfo = transform.Find("subdialog_nameInfo");
            _labelBabyName = _tranfromInfo.Find("Label_babyname").GetComponent<UILabel>();
            _labelParentName1 = _tranfromInfo.Find("Label_fathername").GetComponent<UILabel>();
            _labelParentName2 = _tranfromInfo.Find("Label_mothername").GetComponent<UILabel>();
            _labelPeriod = _tranfromInfo.Find("Label_period").GetComponent<UILabel>();
            _goFather1 = _tranfromInfo.Find("Label_father").gameObject;
            _goFather2 = _tranfromInfo.Find("Label_father1").gameObject;
            _goMother1 = _tranfromInfo.Find("Label_mother").gameObject;
            _goMother2 = _tranfromInfo.Find("Label_mother1").gameObject;
            _spriteSex = _tranfromInfo.Find("sprite_sex").GetComponent<UISprite>();
            _goRename = _tranfromInfo.Find("Button_rename").gameObject;
            _goFatherBelong = _tranfromInfo.Find("sprite_whoborn").gameObject;
            _goMotherBelong = _tranfromInfo.Find("sprite_whoborn1").gameObject;
            // onClick is assigned rather than added, so a second assignment anywhere would replace
            // this handler instead of adding another.
            UIEventListener.Get(_goRename).onClick = OnModifyNameClick;

            // other
            _tranfromStageInfo = transform.Find("subdialog_otherInfo");
            _labelConStellation = _tranfromStageInfo.Find("Label_constellation").GetComponent<UILabel>();
            _sliderGrowthVal = _tranfromStageInfo.Find("Progress_growthValue").GetComponent<UISlider>();
            // Paths with a slash search nested children, here the labels that sit inside the
            // progress bar.
            _labelGrowthValCur = _tranfromStageInfo.Find("Progress_growthValue/Label_expNow").GetComponent<UILabel>();
            _labelGrowthValTotal = _tranfromStageInfo.Find("Progress_growthValue/Label_expTotal").GetComponent<UILabel>();
            _labelCoolCountDown = _tranfromStageInfo.Find("Label_cooling").GetComponent<UILabel>();
            _labelFeedNumLeft = _tranfromStageInfo.Find("Label_lastfeedNum").GetComponent<UILabel>();
            _labelAbandontCountDown = _tranfromStageInfo.Find("Label_abandoncooling").GetComponent<UILabel>();
            _goFeed = _tranfromStageInfo.Find("Button_feed").gameObject;
            _goTakeOut = _tranfromStageInfo.Find("Button_takeOut").gameObject;
            _goTakeBack = _tranfromStageInfo.Find("Button_back").gameObject;
            _goAbandont = _tranfromStageInfo.Find("Button_abandonment").gameObject;
            _goAbandontCancel = _tranfromStageInfo.Find("Button_cancelabandon").gameObject;
            _goCoolingDown = _tranfromStageInfo.Find("Button_cooling").gameObject;
            _goStage2Upgrade = _tranfromStageInfo.Find("Button_getInto").gameObject;
            _goStage3Upgrade = _tranfromStageInfo.Find("Button_getIntoChild").gameObject;
            UIEventListener.Get(_goFeed).onClick = OnFeedClick;
            UIEventListener.Get(_goTakeOut).onClick = OnTackOutClick;
            UIEventListener.Get(_goTakeBack).onClick = OnTackBackClick;
            UIEventListener.Get(_goAbandont).onClick = OnAbandonClick;
            UIEventListener.Get(_goAbandontCancel).onClick = OnCancelAbandonClick;
            UIEventListener.Get(_goCoolingDown).onClick = OnClearCoolingClick;
            UIEventListener.Get(_goStage2Upgrade).onClick = OnEnterInfantClick;
            UIEventListener.Get(_goStage3Upgrade).onClick = OnEnterChildClick;
        }
    }

    public void OnButtonClick(GameObject go)
    {
        Debug.Log("------Button : " + go.name + "------");
    }

    /// <summary>
    /// Blocks renaming while an abandon is pending (delete_time &gt; 0 in the Stage2 or Stage3
    /// info). It then checks the rename-card prompt, and only after that opens the parent's rename
    /// dialog with a callback that sends the request.
    /// </summary>
    public void OnModifyNameClick(GameObject go)
    {
        BabyManager.BabyDetail data = Proxy.GetData() as BabyManager.BabyDetail;
        if (data != null && data.Brief != null)
        {
            switch (data.Stage)
            { 
                case BabyManager.BabyStage.Stage2:
                    {
                        // The "as" cast yields null when StageInfo holds a different type. In that
                        // case the guard is skipped and renaming goes ahead.
                        LANRAREL.Rpcdata.GBabyStage2Info stage23Data = data.StageInfo as LANRAREL.Rpcdata.GBabyStage2Info;
                        if (null != stage23Data && stage23Data.delete_time > 0)
                        {
                            SysMessageController.Popup(BabyManager.BabyConfig2.baby_delete_hint, PopupMessage.MessageBoxStyle.Default);
                            return;
                        }
                        break;
                    }
                case BabyManager.BabyStage.Stage3:
                    {
                        LANRAREL.Rpcdata.GBabyStage3Info stage23Data = data.StageInfo as LANRAREL.Rpcdata.GBabyStage3Info;
                        if (null != stage23Data && stage23Data.delete_time > 0)
                        {
                            SysMessageController.Popup(BabyManager.BabyConfig2.baby_delete_hint, PopupMessage.MessageBoxStyle.Default);
                            return;
                        }
                        break;
                    }
                default: break;
            }

			// 是否改名带猫卡.
			if (FastBuyController.TryPromptHornPurchase(BabyManager.BabyConfig2.reNameCardId, 1)) {
				return;
			}


            // The brief is captured by the lambda below, so the id sent is the one shown when the
            // click happened, even if the row is later rebound.
            LANRAREL.Rpcdata.CBabyBriefInfo brief_info = data.Brief;
            // The dialog is seeded with the name already formatted by GetNameAndSex, the same
            // helper used for the displayed name.
            string oldName = BabyManager.GetNameAndSex(brief_info.name.ToString(), brief_info.gender);

            UIBabyInfoRoot infoRoot = Parent.Controller as UIBabyInfoRoot;
            infoRoot.OnOpenNameModifyDlg(oldName, (string newName) => 
            {
                // Names that fail RoleCreator.IsNameValid are dropped silently. The dialog gives
                // no further feedback here.
                if (RoleCreator.IsNameValid(newName))
                {
                    BabyRequests.SendRenameBaby(brief_info.id, newName);
                }
            });
        }
    }

    /// <summary>
    /// Feeding does not send a request directly. It asks the parent root to open its stage info
    /// view for this baby id and stage.
    /// </summary>
    public void OnFeedClick(GameObject go)
    {
        BabyManager.BabyDetail data = Proxy.GetData() as BabyManager.BabyDetail;
        if (data != null)
        {
            UIBabyInfoRoot infoRoot = Parent.Controller as UIBabyInfoRoot;
            infoRoot.OpenForGetStageInfo(data.Brief.id, data.Stage);
        }
    }

    /// <summary>
    /// Stage2 to infant upgrade. The request is sent straight away with no confirmation popup,
    /// unlike the child upgrade below.
    /// </summary>
    public void OnEnterInfantClick(GameObject go)
    {
        BabyManager.BabyDetail data = Proxy.GetData() as BabyManager.BabyDetail;
        if (data != null)
        {
            BabyRequests.SendEnterInfantStage(data.Brief.id);
        }
    }

    /// <summary>
    /// Shows a confirm popup first. The bound data is read inside OnOk, that is, when the player
    /// confirms, so the request targets whatever baby this row holds at that moment.
    /// </summary>
    public void OnEnterChildClick(GameObject go)
    {
        PopupMessage dat = SysMessageController.Popup(BabyManager.BabyConfig2.enter_child_hint, PopupMessage.MessageBoxStyle.Confirm, true);
        // OnOk is assigned here, replacing any handler already on the returned popup, while
        // OnAbandonClick appends with +=.
        dat.OnOk = (MessageContext userdata) =>
        {
            BabyManager.BabyDetail data = Proxy.GetData() as BabyManager.BabyDetail;
            if (data != null)
            {
                BabyRequests.SendEnterChildStage(data.Brief.id);
            }
        };
    }

    /// <summary>
    /// Passes the clicked object on to the parent root. Nothing happens if the list's controller is
    /// not a UIBabyInfoRoot.
    /// </summary>
    public void OnClearCoolingClick(GameObject go)
    {
        UIBabyInfoRoot infoRoot = Parent.Controller as UIBabyInfoRoot;
        if (null != infoRoot)
        {
            infoRoot.OnButtonClearFeedCooling(go);
        }
    }

    /// <summary>
    /// Asks for confirmation and then calls _OnClick_AbandonBaby. The abandon request is sent only
    /// on OK.
    /// </summary>
    public void OnAbandonClick(GameObject go)
    {
        PopupMessage dat = SysMessageController.Popup(BabyManager.BabyConfig2.abandon_hint, PopupMessage.MessageBoxStyle.Confirm, true);
        dat.OnOk += _OnClick_AbandonBaby;
    }

    /// <summary>
    /// Sends SendBabyDelete with true to start abandoning. OnCancelAbandonClick sends the same call
    /// with false. The bound data is re-read at confirm time.
    /// </summary>
    private void _OnClick_AbandonBaby(MessageContext userdata)
    {
        BabyManager.BabyDetail data = Proxy.GetData() as BabyManager.BabyDetail;
        if (data != null)
        {
            RequestSender.SendBabyDelete(data.Brief.id, true);
        }
    }

    /// <summary>
    /// Cancels a pending abandon with no confirmation. The server's reply is expected to clear
    /// delete_time, after which the once-a-second refresh swaps the buttons back.
    /// </summary>
    public void OnCancelAbandonClick(GameObject go)
    {
        BabyManager.BabyDetail data = Proxy.GetData() as BabyManager.BabyDetail;
        if (data != null)
        {
            RequestSender.SendBabyDelete(data.Brief.id, false);
        }
    }

    /// <summary>
    /// Take-out and take-back both go to the parent root and are ignored when the controller is not
    /// a UIBabyInfoRoot.
    /// </summary>
    public void OnTackOutClick(GameObject go)
    {
        UIBabyInfoRoot infoRoot = Parent.Controller as UIBabyInfoRoot;
        if (null != infoRoot)
        {
            infoRoot.OnTackOutBaby();
        }
    }


    public void OnTackBackClick(GameObject go)
    {
        UIBabyInfoRoot infoRoot = Parent.Controller as UIBabyInfoRoot;
        if (null != infoRoot)
        {
            infoRoot.OnTackBackBaby();
        }
    }



    /// <summary>
    /// Runs whenever the list binds or rebinds this row. Nothing is set unless Proxy exists, its
    /// index is non-negative and the data is a BabyDetail. Button states are reset on every call,
    /// so a recycled row keeps none of the states from its previous baby.
    /// </summary>
    protected override void OnUpdateItem(ListItemData itemData)
    {
        FindCtrl();
        BabyManager.BabyDetail objData = itemData as BabyManager.BabyDetail;
        if (Proxy != null && Proxy.GetIndex() >= 0 && objData != null)
        {
            BabyManager babyInfoData = BabyManager.GetInstance();
            // Owner view: rename, feed and abandon are on, and the upgrade and take-out/back
            // buttons start off until the stage branches below turn them on. Other players see
            // none of the action buttons.
            if (babyInfoData.ViewRoleId == LocalPlayer.GetInstance().GetId())
            {
                NGUITools.SetActive(_goRename, true);
                NGUITools.SetActive(_goFeed, true);
                NGUITools.SetActive(_goStage2Upgrade, false);
                NGUITools.SetActive(_goStage3Upgrade, false);
                NGUITools.SetActive(_goTakeOut, false);
                NGUITools.SetActive(_goTakeBack, false);
                NGUITools.SetActive(_goAbandont, true);
                NGUITools.SetActive(_goAbandontCancel, false);
                NGUITools.SetActive(_labelAbandontCountDown.gameObject, false);

                BabyInfoController ctrl = UIControllerManager.GetUIController<BabyInfoController>("UIBabyInfoController");
                // The birth effect is played here only for a stage-2 brief while the controller
                // still has it pending. Clearing that flag is up to PlayBirthEffect.
                if (ctrl.BirthEffectPending && objData.Brief.stage == 2)
                {
                    ctrl.PlayBirthEffect();
                }

            }
            else
            {
                NGUITools.SetActive(_goRename, false);
                NGUITools.SetActive(_goFeed, false);
                NGUITools.SetActive(_goStage2Upgrade, false);
                NGUITools.SetActive(_goStage3Upgrade, false);
                NGUITools.SetActive(_goTakeOut, false);
                NGUITools.SetActive(_goTakeBack, false);
                NGUITools.SetActive(_goAbandont, false);
                NGUITools.SetActive(_goAbandontCancel, false);
                NGUITools.SetActive(_labelAbandontCountDown.gameObject, false);
            }
            // The stage panel is hidden by default and shown again only inside a stage branch
            // whose data cast succeeds.
            NGUITools.SetActive(_tranfromStageInfo.gameObject, false);

            if (null != objData.Brief)
            {
                LANRAREL.Rpcdata.CBabyBriefInfo basicInfo = objData.Brief;
                if (null != basicInfo)
                {
                    // Parents and owner marker come from the brief's owner id. The name set on the
                    // next line may then be overwritten by the stage info's own name.
                    _SetBabyParentsAndOwner(basicInfo.owner);
                    _SetBabyNameAndGrowthPeriod(basicInfo.name.getString(), basicInfo.gender, basicInfo.stage);
                }
            }


            switch (objData.Stage)
            {
                case BabyManager.BabyStage.Stage2:
                    {
                        LANRAREL.Rpcdata.GBabyStage2Info stage3Data = objData.StageInfo as LANRAREL.Rpcdata.GBabyStage2Info;
                        if (stage3Data != null)
                        {
                            NGUITools.SetActive(_tranfromStageInfo.gameObject, true);
                            _SetBabyHoroscope(stage3Data.astrology);
                            // The stage data's name and gender take over from the brief's, and the
                            // period is fixed at 2 to match this branch.
                            _SetBabyNameAndGrowthPeriod(stage3Data.name.getString(), stage3Data.gender, 2);

                            // growthMaxValues[0] is the Stage2 cap. At or above it the bar is full
                            // and, for the owner, feed gives way to the infant-upgrade button.
                            if (BabyManager.BabyConfig2.growthMaxValues[0] <= stage3Data.growth_value)
                            {
                                if (babyInfoData.ViewRoleId == LocalPlayer.GetInstance().GetId())
                                {
                                    NGUITools.SetActive(_goFeed, false);
                                    NGUITools.SetActive(_goStage2Upgrade, true);
                                }
                                _sliderGrowthVal.sliderValue = 1f;
                                _labelGrowthValCur.text = stage3Data.growth_value.ToString();
                                _labelGrowthValTotal.text = BabyManager.BabyConfig2.growthMaxValues[0].ToString();
                            }
                            else
                            {
                                if (babyInfoData.ViewRoleId == LocalPlayer.GetInstance().GetId())
                                {
                                    NGUITools.SetActive(_goFeed, true);
                                    NGUITools.SetActive(_goStage2Upgrade, false);
                                }
                                // Fraction of the cap as a float. For example growth 30 with cap
                                // 120 gives 30f/120 = 0.25. The cast stops integer division from
                                // rounding it to 0.
                                _sliderGrowthVal.sliderValue = (float)stage3Data.growth_value / BabyManager.BabyConfig2.growthMaxValues[0];
                                _labelGrowthValCur.text = stage3Data.growth_value.ToString();
                                _labelGrowthValTotal.text = BabyManager.BabyConfig2.growthMaxValues[0].ToString();
                            }
                        }
                    }
                    break;
                case BabyManager.BabyStage.Stage3:
                    {
                        LANRAREL.Rpcdata.GBabyStage3Info stage4Data = objData.StageInfo as LANRAREL.Rpcdata.GBabyStage3Info;
                        if (stage4Data != null)
                        {
                            NGUITools.SetActive(_tranfromStageInfo.gameObject, true);
                            _SetBabyHoroscope(stage4Data.astrology);
                            _SetBabyNameAndGrowthPeriod(stage4Data.name.getString(), stage4Data.gender, 3);

                            // For the owner, the baby counts as taken out when the entity linked
                            // by the local player's RigLink has the baby's id. In that case
                            // take-back shows, otherwise take-out shows.
                            if (babyInfoData.ViewRoleId == LocalPlayer.GetInstance().GetId())
                            {
                                bool isTackBack = false;
                                if (LocalPlayer.GetInstance().RigLink() != null && ((EntityBase)LocalPlayer.GetInstance().RigLink()).GetId() == objData.Brief.id)
                                {
                                    isTackBack = true;
                                }
                                if (isTackBack)
                                { 
                                    NGUITools.SetActive(_goTakeBack, true);
                                    NGUITools.SetActive(_goTakeOut, false);
                                    // The button background is enabled only in WaitRoom or
                                    // RoleCreateRoom worlds and disabled everywhere else. The
                                    // take-out branch below applies the same rule.
                                    if (WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom || WorldBase.Current().WorldType() == Metadata.WorldType.RoleCreateRoom)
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
                                    if (WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom || WorldBase.Current().WorldType() == Metadata.WorldType.RoleCreateRoom)
                                    {
                                        UIHelper.SetBackgroundActive(_goTakeOut, true);
                                    }
                                    else
                                    {
                                        UIHelper.SetBackgroundActive(_goTakeOut, false);
                                    }
                                }
                            }

                            // growthMaxValues[1] is the Stage3 cap and is used in the same way as
                            // the Stage2 cap above.
                            if (BabyManager.BabyConfig2.growthMaxValues[1] <= stage4Data.growth_value)
                            {
                                if (babyInfoData.ViewRoleId == LocalPlayer.GetInstance().GetId())
                                {
                                    // Writes zero into the shared stage data object, so any later
                                    // reader of this BabyDetail sees no feed cooldown once growth
                                    // is at its cap.
                                    stage4Data.feed_colddown_time = 0;
                                    NGUITools.SetActive(_goFeed, false);
                                    NGUITools.SetActive(_goStage3Upgrade, true);
                                }
                                _sliderGrowthVal.sliderValue = 1f;
                                _labelGrowthValCur.text = stage4Data.growth_value.ToString();
                                _labelGrowthValTotal.text = BabyManager.BabyConfig2.growthMaxValues[1].ToString();
                            }
                            else
                            {
                                if (babyInfoData.ViewRoleId == LocalPlayer.GetInstance().GetId())
                                {
                                    NGUITools.SetActive(_goFeed, true);
                                    NGUITools.SetActive(_goStage3Upgrade, false);
                                }
                                _sliderGrowthVal.sliderValue = (float)stage4Data.growth_value / BabyManager.BabyConfig2.growthMaxValues[1];
                                _labelGrowthValCur.text = stage4Data.growth_value.ToString();
                                _labelGrowthValTotal.text = BabyManager.BabyConfig2.growthMaxValues[1].ToString();
                            }
                        }
                    }
                    break;
                default: break;
            }
        }
    }

    /// <summary>
    /// Sets the name label, the gender sprite and the period text. stage is 1-based: stage 2 reads
    /// baby_period_strings[1], and a stage below 1 would index out of range.
    /// </summary>
    void _SetBabyNameAndGrowthPeriod(string strName, byte gender, int stage)
    {
        string curName = BabyManager.GetNameAndSex(strName, gender);
        _labelBabyName.text = curName;

        string spriteName = string.Empty;
        // Gender 0 gets the male sprite and any other value gets the female one. The same
        // 0-is-male rule is used for the parents.
        if (0 == gender) // 男 male
        {
            spriteName = "common_sprite_a141";// male
        }
        else // 女 female
        {
            spriteName = "common_sprite_a140";// female
        }
        _spriteSex.spriteName = spriteName;
        NGUITools.SetActive(_spriteSex.gameObject, !ExtendedString.IsNullOrEmpty(spriteName));

        _labelPeriod.text = string.Format(BabyManager.BabyConfig2.growth_period_hint, BabyManager.BabyConfig2.baby_period_strings[stage - 1]);
    }

    /// <summary>
    /// astrology is used as an index into horoscopeTimes. Because byte is unsigned, only the upper
    /// bound matters, and out-of-range values leave the label empty.
    /// </summary>
    void _SetBabyHoroscope(byte astrology)
    {
        string strConStellationName = string.Empty;
        if (0 <= astrology && astrology < BabyManager.BabyConfig2.horoscopeTimes.Length)
        {
            strConStellationName = BabyManager.BabyConfig2.horoscopeTimes[astrology].horoscope_name;
        }
        _labelConStellation.text = strConStellationName;
    }

    /// <summary>
    /// Chooses the local player's own parents or the viewed role's parents, places their names on
    /// the father-side label (1) or mother-side label (2), and then marks which parent owns the
    /// baby. Labels and tags are reset first, because the row may be recycled.
    /// </summary>
    void _SetBabyParentsAndOwner(long owner)
    {
        BabyManager babyInfoData = BabyManager.GetInstance();
        BabyManager.BabyCollection parentsInfo = null;
        if (babyInfoData.ViewRoleId == LocalPlayer.GetInstance().GetId())
        {
            parentsInfo = babyInfoData.SelfParents;
        }
        else
        {
            parentsInfo = babyInfoData.ViewParents;
        }

        // Default tags are father on label 1 and mother on label 2. The same-gender case below
        // replaces one of them so both tags read the same gender.
        NGUITools.SetActive(_goFather1, true);
        NGUITools.SetActive(_goMother2, false);
        NGUITools.SetActive(_goMother1, true);
        NGUITools.SetActive(_goFather2, false);

        _labelParentName1.text = string.Empty;
        _labelParentName2.text = string.Empty;
        if (!ExtendedString.IsNullOrEmpty(parentsInfo.Parent1Name) && !ExtendedString.IsNullOrEmpty(parentsInfo.Parent2Name))
        {
            // Two parents of the same gender: both 0 shows father tags on both labels, otherwise
            // mother tags on both. Names then go in parent order, Parent1 on label 1 and Parent2
            // on label 2.
            if (parentsInfo.Parent1Gender == parentsInfo.Parent2Gender)
            {
                if (0 == parentsInfo.Parent1Gender)
                {
                    NGUITools.SetActive(_goFather2, true);
                    NGUITools.SetActive(_goMother1, false);
                }
                else
                {
                    NGUITools.SetActive(_goMother2, true);
                    NGUITools.SetActive(_goFather1, false);
                }
                _labelParentName1.text = parentsInfo.Parent1Name;
                _labelParentName2.text = parentsInfo.Parent2Name;
            }
            else
            {
                // Mixed genders: each name goes to the label matching its own gender. For example
                // Parent1 gender 1 and Parent2 gender 0 put Parent2 on label 1 and Parent1 on
                // label 2.
                if (0 == parentsInfo.Parent1Gender)
                {
                    _labelParentName1.text = parentsInfo.Parent1Name;
                }
                else
                {
                    _labelParentName2.text = parentsInfo.Parent1Name;
                }
                if (0 == parentsInfo.Parent2Gender)
                {
                    _labelParentName1.text = parentsInfo.Parent2Name;
                }
                else
                {
                    _labelParentName2.text = parentsInfo.Parent2Name;
                }
            }
        }
        else
        {
            // Only one parent name is present, so it alone is placed by its gender and the other
            // label stays empty.
            if (!ExtendedString.IsNullOrEmpty(parentsInfo.Parent1Name))
            {
                if (0 == parentsInfo.Parent1Gender)
                {
                    _labelParentName1.text = parentsInfo.Parent1Name;
                }
                else
                {
                    _labelParentName2.text = parentsInfo.Parent1Name;
                }
            }
            else
            {
                if (!ExtendedString.IsNullOrEmpty(parentsInfo.Parent2Name))
                {
                    if (0 == parentsInfo.Parent2Gender)
                    {
                        _labelParentName1.text = parentsInfo.Parent2Name;
                    }
                    else
                    {
                        _labelParentName2.text = parentsInfo.Parent2Name;
                    }
                }
            }
        }

        NGUITools.SetActive(_goFatherBelong, false);
        NGUITools.SetActive(_goMotherBelong, false);
        // The owner marker matches the owner's name against the label texts rather than against
        // label positions. If both parents have the same name, label 1 wins because it is checked
        // first.
        if (parentsInfo.Parent1Id == owner)
        {
            if (parentsInfo.Parent1Name == _labelParentName1.text)
            {
                NGUITools.SetActive(_goFatherBelong, true);
            }
            else if (parentsInfo.Parent1Name == _labelParentName2.text)
            {
                NGUITools.SetActive(_goMotherBelong, true);
            }
        }
        else if (parentsInfo.Parent2Id == owner)
        {
            if (parentsInfo.Parent2Name == _labelParentName1.text)
            {
                NGUITools.SetActive(_goFatherBelong, true);
            }
            else if (parentsInfo.Parent2Name == _labelParentName2.text)
            {
                NGUITools.SetActive(_goMotherBelong, true);
            }
        }
    }

    /// <summary>
    /// Shows how many feeds are left today and the feed cooldown. The cooldown is hidden whenever
    /// an upgrade button is showing, so it depends on OnUpdateItem having set those buttons first.
    /// </summary>
    void _RefreshFeedCoolDown(int feed_colddown_time, int today_feed_count)
    {
        // Remaining feeds are clamped at zero. For example feed_count_per_day 5 with
        // today_feed_count 3 gives 2, and a count of 7 gives 0 rather than -2.
        int curFeedCount = BabyManager.BabyConfig2.feed_count_per_day - today_feed_count;
        if (curFeedCount < 0)
        {
            curFeedCount = 0;
        }

        NGUITools.SetActive(_labelFeedNumLeft.gameObject, true);
        _labelFeedNumLeft.text = string.Format(BabyManager.BabyConfig2.rest_feedcount_hint, curFeedCount);
        if (_goStage2Upgrade.activeSelf || _goStage3Upgrade.activeSelf)
        {
            NGUITools.SetActive(_goCoolingDown, false);
            NGUITools.SetActive(_labelCoolCountDown.gameObject, false);
            return;
        }

        // The cooldown shows only when feeds remain. With none left, the feed-count text alone
        // tells the player why feeding is not possible.
        if (curFeedCount > 0)
        {
            // feed_colddown_time is an absolute server time in seconds. For example 125 seconds
            // remaining is shown as 2 minutes 5 seconds, and 0 or less hides the cooldown.
            int coldingdownTimeNum = feed_colddown_time - Game.Instance.CurrentTimeServer;
            if (coldingdownTimeNum <= 0)
            {
                NGUITools.SetActive(_goCoolingDown, false);
                NGUITools.SetActive(_labelCoolCountDown.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(_goCoolingDown, true);
                NGUITools.SetActive(_labelCoolCountDown.gameObject, true);
                int minute = coldingdownTimeNum / 60;
                int second = coldingdownTimeNum % 60;
                _labelCoolCountDown.text = string.Format(BabyManager.BabyConfig2.feedcd_desc, minute, second);
            }
        }
        else
        {
            NGUITools.SetActive(_goCoolingDown, false);
            NGUITools.SetActive(_labelCoolCountDown.gameObject, false);
        }
    }

    /// <summary>
    /// abandonTime 0 means no abandon is pending, so the abandon button shows. Any other value is
    /// the absolute server time of deletion, and the row then shows the cancel button with a
    /// countdown.
    /// </summary>
    void _RefreshBabyAbandonUI(int abandonTime)
    {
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
            // A deletion time already in the past is clamped to zero, so the countdown stops at
            // 0:0:0 instead of going negative.
            int deleteCountNum = abandonTime - Game.Instance.CurrentTimeServer;
            if (deleteCountNum < 0)
            {
                deleteCountNum = 0;
            }
            // Splits the remaining seconds into hours, minutes and seconds. For example 3725 gives
            // 1 hour, 2 minutes and 5 seconds.
            int hour = deleteCountNum / 3600;
            deleteCountNum = deleteCountNum % 3600;
            int minute = deleteCountNum / 60;
            int second = deleteCountNum % 60;
            _labelAbandontCountDown.text = string.Format(BabyManager.BabyConfig2.abandon_desc, hour, minute, second);
        }
    }


    /// <summary>
    /// Time.time of the last countdown refresh. Starting at 0 lets the first refresh run once a
    /// second of play time has passed.
    /// </summary>
    private float _lastRefreshAbandonTime = 0;
    /// <summary>
    /// Refreshes the abandon countdown and feed cooldown at most once per second of Time.time, and
    /// only when the viewed role is the local player. For other players these controls stay as
    /// OnUpdateItem left them, that is, hidden.
    /// </summary>
    private void Update()
    {
        if (Proxy == null) return;

        if (((float)Time.time - _lastRefreshAbandonTime) >= 1f && BabyManager.GetInstance().ViewRoleId == LocalPlayer.GetInstance().GetId())
        {
            BabyManager.BabyDetail data = Proxy.GetData() as BabyManager.BabyDetail;
            if (data != null && data.StageInfo != null)
            {
                // Stage2 and Stage3 share the same refresh, each reading delete_time,
                // feed_colddown_time and today_feed_count from its own data type. Other stages
                // refresh nothing but still reset the timer.
                switch (data.Stage)
                {
                    case BabyManager.BabyStage.Stage2:
                        {
                            LANRAREL.Rpcdata.GBabyStage2Info stage2Data = data.StageInfo as LANRAREL.Rpcdata.GBabyStage2Info;
                            if (null != stage2Data)
                            {
                                _RefreshBabyAbandonUI(stage2Data.delete_time);
                                _RefreshFeedCoolDown(stage2Data.feed_colddown_time, stage2Data.today_feed_count);
                            }
                            break;
                        }
                    case BabyManager.BabyStage.Stage3:
                        {
                            LANRAREL.Rpcdata.GBabyStage3Info stage2Data = data.StageInfo as LANRAREL.Rpcdata.GBabyStage3Info;
                            if (null != stage2Data)
                            {
                                _RefreshBabyAbandonUI(stage2Data.delete_time);
                                _RefreshFeedCoolDown(stage2Data.feed_colddown_time, stage2Data.today_feed_count);
                            }
                        }
                        break;
                }
                // The timer is reset only when data and StageInfo exist. Until then the check
                // repeats every frame, so a newly bound baby updates on the next frame.
                _lastRefreshAbandonTime = Time.time;
            }
        }
    }
}
