/*
 * Drives the baby skill catalog dialog: three category checkboxes, a make-item list, a material
 * panel and a lock panel. A BabySkillController owns the lists and the selected category and
 * formula. Choosing a category stores it on the controller and sends a work-info request; while
 * that request is pending, the static IsRefreshing flag blocks further category clicks until
 * UpdateMakeItemPanel clears it. The controller calls back into UpdateMakeItemPanel and
 * UpdateItemStuffPanel, and SetItemMakeJobMisc turns the cached work levels and experience into
 * labels and a progress bar. Every control is found inside the dialog created in OnPreInit, so
 * OnPostInit depends on that having run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ActivityControllers;
using DanceGame;
using Gameplay;
using ListItems;
using Metadata;

public class UIBabySkillRoot : MBRootBase
{

    private UILabel   _labelLvRequire;
    private UILabel   _labelJob;
    private UILabel   _labelJobLv;
    private UISlider   _sliderExp;
    private UISprite  _sprtStatus;
    private UILabel   _labelExp;
    private UILabel   _labelUnlockHint;
    private UICheckbox _checkMagician;
    private UICheckbox _checkDesigner;
    private UICheckbox _checkStylist;
    private UIImageButton _btnMake;
    private UIImageButton _btnClose;
    private UIImageButton _btnBack;
    private UILabel _labelStuffDesc;

    //panel
    private GameObject _goItemStuffPanel;
    private GameObject _goMakeItemsPanel;
    private GameObject _goLockPanel;

    private MBDlgBase _dlgSkill;
    private BabySkillController _controller;
    /// <summary>
    /// Category currently shown, -1 when none. It is compared with the controller's
    /// SelectedCategory to skip redundant requests.
    /// </summary>
    private int        _curSkillIdx = -1;

    protected override void OnPreInit()
    {
        _dlgSkill = CreateDialog<MBDlgBase>("dialog_babySkillCatalog").GetComponent<MBDlgBase>();
    }


    protected override void OnPostInit()
    {
        _controller = UIControllerManager.GetUIController("UIBabySkillController") as BabySkillController;
        // Binding gives the controller a reference back to this root; OnDestroy clears it.
        _controller.BindSkillRoot(this);
        _goMakeItemsPanel = _dlgSkill.GetDlgItem<UICtrlGroup>("ctrlgroup_catalog1").gameObject;
        _goItemStuffPanel = _dlgSkill.GetDlgItem<UICtrlGroup>("ctrlgroup_catalog3").gameObject;
        _goLockPanel = _dlgSkill.GetDlgItem<UICtrlGroup>("ctrlgroup_catalog6").gameObject;
        

        _controller.BindMakeItemList(_dlgSkill.GetDlgItem<UIListView>("ctrlgroup_catalog1/list_catalog1"));
        _controller.BindStuffItemList(_dlgSkill.GetDlgItem<UIListView>("ctrlgroup_catalog3/list_catalog3"));

        _checkMagician = _dlgSkill.GetDlgItem<UICheckbox>("ctrlgroup_catalog5/subdialog_magician");
        _checkDesigner = _dlgSkill.GetDlgItem<UICheckbox>("ctrlgroup_catalog5/subdialog_designer");
        _checkStylist = _dlgSkill.GetDlgItem<UICheckbox>("ctrlgroup_catalog5/subdialog_stylist");

        _labelLvRequire = _dlgSkill.GetDlgItem<UILabel>("ctrlgroup_catalog3/Label_lv");
        _labelJob = _dlgSkill.GetDlgItem<UILabel>("ctrlgroup_catalog3/Label_job");
        _labelJobLv = _dlgSkill.GetDlgItem<UILabel>("ctrlgroup_catalog3/Label_joblv");
        _sliderExp = _dlgSkill.GetDlgItem<UISlider>("ctrlgroup_catalog3/Progress_joblv");
        _labelExp = _sliderExp.transform.Find("Label_joblvNum").GetComponent<UILabel>();
        _sprtStatus = _dlgSkill.GetDlgItem<UISprite>("ctrlgroup_catalog3/sprit_right");
        _labelStuffDesc = _dlgSkill.GetDlgItem<UILabel>("ctrlgroup_catalog3/Label_materiaNum");
        _labelUnlockHint = _dlgSkill.GetDlgItem<UILabel>("ctrlgroup_catalog6/Label_condition");


        _btnMake = _dlgSkill.GetDlgItem<UIImageButton>("ctrlgroup_catalog3/Button_make");
        _btnBack = _dlgSkill.GetDlgItem<UIImageButton>("ctrlgroup_catalog3/Button_quit");
        _btnClose = _dlgSkill.GetDlgItem<UIImageButton>("Button_cancel");

        _RegisterEvent();

    }

    void _RegisterEvent()
    {
        UIEventListener.Get(_checkMagician.gameObject).onClick += OnClickMacitian;
        UIEventListener.Get(_checkDesigner.gameObject).onClick += OnClickDesigner;
        UIEventListener.Get(_checkStylist.gameObject).onClick += OnClickStylist;

        UIEventListener.Get(_btnMake.gameObject).onClick += OnClickItemMake;
        UIEventListener.Get(_btnBack.gameObject).onClick += OnClickClose;
        UIEventListener.Get(_btnClose.gameObject).onClick += OnClickClose;

        _dlgSkill.EventDialogHide += delegate(MBDlgBase dlg) {
            _controller.IsReady();
        };

        // Each opening hides all three panels, clears the refresh lock and sets _curSkillIdx to
        // -1. The following RefreshSkillDisplayBtn therefore sends a fresh request unless the
        // controller's category is itself -1.
        _dlgSkill.EventDialogShow += delegate(MBDlgBase dlg) {
            NGUITools.SetActive(_goMakeItemsPanel ,false);
            NGUITools.SetActive(_goLockPanel ,false);
            NGUITools.SetActive( _goItemStuffPanel ,false);
            BabySkillController.IsRefreshing = false;
            _curSkillIdx = -1;
            RefreshSkillDisplayBtn();
        };

    }


    /// <summary>
    /// Unbinds so the controller no longer holds this destroyed root.
    /// </summary>
    void OnDestroy()
    {
        if (_controller != null)
        {
            _controller.BindSkillRoot(null);
        }

    }

    /// <summary>
    /// Opens the dialog modally if it is hidden or shown without modality, and hides it only when
    /// it is showing.
    /// </summary>
    public void ShowBabySkill(bool isShow)
    {
        if (isShow) {
            if (!_dlgSkill.IsShow() || !_dlgSkill.IsModal()) {
                _dlgSkill.DoModal();
            }
        } else {
            if (_dlgSkill.IsShow()) {
                _dlgSkill.Show(false);
            }
        }
    }

    /// <summary>
    /// Checks the box matching the controller's category: 1 is designer, 2 is stylist, and any
    /// other value, including 0, falls back to magician. The stored category itself is not changed.
    /// </summary>
    public void RefreshSkillDisplayBtn()
    {
        int skillIdx = _controller.SelectedCategory;
        if (skillIdx == 1 )
        {
            _checkDesigner.isChecked = true; 
        }
        else if (skillIdx == 2)
        {
            _checkStylist.isChecked = true;
        }
        else
        {
            _checkMagician.isChecked = true;
        }
        OnSkillDisplayRefresh();
    }

    public void OnSkillDisplayRefresh()
    {
        // Selecting the category already shown returns without a request.
        if (_curSkillIdx == _controller.SelectedCategory) return;
        // The lock stays set until UpdateMakeItemPanel or the next dialog show clears it.
        BabySkillController.IsRefreshing = true;

        _curSkillIdx = _controller.SelectedCategory;



        RequestSender.SendBabyWorkInfoGet(_controller.PendingTargetId, 0);


    }

    public void OnClickMacitian(GameObject go)
    {
        // Ignored while a category request is pending.
        if (BabySkillController.IsRefreshing) return;

        _checkMagician.isChecked = true;
        // Category numbers 0, 1 and 2 match the checks in RefreshSkillDisplayBtn and the job-name
        // switch in SetItemMakeJobMisc.
        _controller.SelectedCategory = 0;
        OnSkillDisplayRefresh();
    }
    public void OnClickDesigner(GameObject go)
    {
        if (BabySkillController.IsRefreshing) return;

        _checkDesigner.isChecked = true;
        _controller.SelectedCategory = 1;
        OnSkillDisplayRefresh();
    }
    public void OnClickStylist(GameObject go)
    {
        if (BabySkillController.IsRefreshing) return;

        _checkStylist.isChecked = true;
        _controller.SelectedCategory = 2;
        OnSkillDisplayRefresh();
    }

    /// <summary>
    /// Does nothing until the controller has a selected formula. The request targets the
    /// controller's PendingTargetId.
    /// </summary>
    public void OnClickItemMake(GameObject go) {
        if (_controller.SelectedFormula != null) 
        {
        BabyRequests.RequestItemMake(_controller.PendingTargetId, _controller.SelectedFormula.id);
        }
    }

    public void OnClickClose(GameObject go)
    {
        ShowBabySkill(false);
    }

    /// <summary>
    /// Releases the click lock and shows the make-item list once the requested data has been
    /// applied.
    /// </summary>
    public void UpdateMakeItemPanel()
    {
        BabySkillController.IsRefreshing = false;
        NGUITools.SetActive(_goMakeItemsPanel, true);
    }

    IEnumerator _CoUnlockSkill()
    {
        yield return new WaitForSeconds(0.25f);
        BabySkillController.IsRefreshing = false;
    }

    /// <summary>
    /// A locked formula shows the lock panel with an unlock hint, and an unlocked one shows the
    /// material panel. When itemMakeLock is false and temp is null, no panel is changed.
    /// </summary>
    public void UpdateItemStuffPanel(bool itemMakeLock, ItemMakeFormulaTemplate temp, int count)
    {

        if (itemMakeLock) {
            NGUITools.SetActive(_goLockPanel, true);

            NGUITools.SetActive(_goItemStuffPanel, false);

            if (temp != null) {
                // The hint names the item made by the formula in unlockCondItemId, picking the
                // variant by the local player's gender: 0 reads generalMaleMakeItem, and any other
                // value reads generalFemaleMakeItem.
                ItemMakeFormulaTemplate lockItemTemp = Template.GetValue(temp.unlockCondItemId) as ItemMakeFormulaTemplate;
                if (lockItemTemp != null) {
                    int unlockItemID=0;
                    if (LocalPlayer.GetInstance().CurrentGender() == 0) {
                        unlockItemID = lockItemTemp.generalMaleMakeItem.itemID;
                    } else {
                        unlockItemID = lockItemTemp.generalFemaleMakeItem.itemID;
                    }

                    // An item id of 0 or below leaves the hint label unchanged. A missing item
                    // template is logged and answered with a system message instead of a hint.
                    if (unlockItemID > 0) {

                        IvtrItemTemplate item = Template.GetValue(unlockItemID) as IvtrItemTemplate;	
                        if (item != null) {
                            _labelUnlockHint.text = string.Format(temp.unlockCondDesc, item.name);
                        } else {
                            Debug.Log("~~~~~~~~~~~~~Cant find unlockHint : " + unlockItemID);
                            SysMessageController.PopupById(60);
                        }
                            
                    }
                }
            }
        } else if (temp != null) {
            NGUITools.SetActive(_goLockPanel, false);
            NGUITools.SetActive(_goItemStuffPanel, true);
            
            bool completeMake = _controller.CanMakeByLevel(temp);
            bool atMakeZone = _controller.HasEnoughStuff(temp);

            // The make button background is active only when both the level check and the material
            // check pass.
            if (completeMake && atMakeZone) {
                UIHelper.SetBackgroundActive(_btnMake.gameObject, true);
            } else {
                UIHelper.SetBackgroundActive(_btnMake.gameObject, false);
            }
            _labelStuffDesc.text = string.Format("{0}", count);

            SetItemMakeJobMisc(temp.makeJobLevel, completeMake);


        }
    }

    /// <summary>
    /// Fills the job name, current and required job level, the ready marker and the experience bar
    /// for the shown category _curSkillIdx.
    /// </summary>
    public void SetItemMakeJobMisc(int JobLevel, bool meetAllCond)
    {
        int curLv =  0;
        LANRAREL.Rpcdata.GBabyWorkInfo info = BabyManager.GetInstance().BabyWorkInfo;

        // Level and experience stay 0 when the work info or its lists are missing or too short for
        // the category.
        if (info != null && info.work_levels != null) {
            int skillIdx = _curSkillIdx;
            if (skillIdx < info.work_levels.Count) {
                curLv = (short)info.work_levels[skillIdx];
            }
        }

        string jobName = string.Empty;
        // Categories outside 0 to 2 leave the job name empty.
        switch (_curSkillIdx) 
        {
        case 0: jobName = BabyManager.BabyConfig2.baby_job_names[0]; break;
        case 1: jobName = BabyManager.BabyConfig2.baby_job_names[1]; break;
        case 2: jobName = BabyManager.BabyConfig2.baby_job_names[2]; break;
        }

        _labelJob.text = string.Format(BabyManager.BabyConfig2.job_level_hint1, jobName);
        _labelJobLv.text = string.Format(BabyManager.BabyConfig2.job_level_hint2, curLv);

        // The required level reuses the job-level format and is prefixed with the job name.
        string requiredLv = string.Format(BabyManager.BabyConfig2.job_level_hint2, JobLevel);
        _labelLvRequire.text = string.Format("{0}{1}", jobName, requiredLv);

        //Sprite indicate if item can be made
        if (meetAllCond) {
            NGUITools.SetActive(_sprtStatus.gameObject, true);
        } else {
            NGUITools.SetActive(_sprtStatus.gameObject, false);
        }

        //Get job exp
        int currentExp = 0;
        int upgradeExp = 0;
        if (info != null && info.work_exps != null) {
            int skilIdx = _curSkillIdx;
            if (skilIdx < info.work_exps.Count) {
                currentExp = (int)info.work_exps[skilIdx] ;
            }
        }

        //slider
        if(_controller.SelectedCategory>=0 &&
           _controller.SelectedCategory<BabyManager.BabyConfig2.babyWorkMaxExps.Length){
            // A level inside the table reads that level's cap, and a level equal to the table
            // length reuses the last entry. Example: with five entries and level 5, entry 4
            // supplies the cap; higher levels leave upgradeExp at 0.
            int lvWatch=curLv;
            if(	lvWatch>=0 &&
              	lvWatch<BabyManager.BabyConfig2.babyWorkMaxExps[_curSkillIdx].Length){
               upgradeExp = BabyManager.BabyConfig2.babyWorkMaxExps[_curSkillIdx][lvWatch].jobLevelMaxExp;
            }else if(lvWatch==BabyManager.BabyConfig2.babyWorkMaxExps[_curSkillIdx].Length){
               upgradeExp =  BabyManager.BabyConfig2.babyWorkMaxExps[_curSkillIdx][lvWatch-1].jobLevelMaxExp;
            }
                       
        }

        _sliderExp.sliderValue = 1.0f;
        // The fill is current experience over the cap, e.g. 30 of 120 gives 0.25. With no cap the
        // bar is empty and the label reads "30/0".
        if (upgradeExp > 0) {
            _sliderExp.sliderValue = (float)currentExp / upgradeExp;
        } else {
            _sliderExp.sliderValue = 0.0f;
        }

        _labelExp.text = string.Format("{0}/{1}", currentExp, upgradeExp);


    }
	
}
