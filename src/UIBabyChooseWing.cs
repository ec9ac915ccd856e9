/*
 * Shows the wings a selected adult-stage baby can pick at its talent level, with one list entry
 * per wing item id. The dialog registers the shared BabyInfoController as the list's controller,
 * so each UIBabyChooseWingListItem can read the selected baby from it. The list is rebuilt each
 * time the dialog is shown, and its items are force-unloaded when it hides.
 */
using UnityEngine;
using Metadata;
using LANRAREL;
using LANRAREL.Rpcdata;
using ActivityControllers;
using DanceGame;

public class UIBabyChooseWing : MBDlgBase 
{
    public const string DialogName = "dialog_choosewings";

    #region Control
    private BabyInfoController _controller;
    private UIListView _listChooseWing;
    private UIImageButton _btnChoose;
    private UIImageButton _btnCancel;
    #endregion

    public int curItemIdx = -1;

    #region MBDlgBase Interface
    protected override void OnPostInit()
    {
        // _RegisterEvent reads _btnCancel and _listChooseWing, so the lookups must run first.
        _InitUIComponent();
        _RegisterEvent();
    }
    #endregion

    #region Init UIComponent
    void _InitUIComponent()
    {
        var dlg = GetComponent<MBDlgBase>();
        if (dlg != null)
        {
            _listChooseWing = dlg.GetDlgItem<UIListView>("list_wings");
            _listChooseWing.SetPrefabType<UIBabyChooseWingListItem>("item_wings");
            _listChooseWing.DefaultItemType = "item_wings";
            
            _controller = UIControllerManager.GetUIController<BabyInfoController>("UIBabyInfoController");
            // List items cast Parent.Controller back to BabyInfoController, so this assignment is
            // what lets them act on the selected baby.
            _listChooseWing.Controller = _controller;

            _btnCancel = dlg.GetDlgItem<UIImageButton>("Button_cancel");
        }
    }
    #endregion

    #region Register Event
    void _RegisterEvent()
    {
        UIEventListener.Get(_btnCancel.gameObject).onClick += delegate (GameObject g)
        {
            Show(false);
        };

        EventDialogHide += (MBDlgBase dlg) =>
        {
            _listChooseWing.ForeUnloadAllItem();
        };
    }
    #endregion
    
    #region Override Interface
    protected override void OnShowDialog()
    {
        RefreshBabyChooseWingList();
    }
    #endregion

    #region Refresh item list

    public void RefreshBabyChooseWingList()
    {
        // Cleared first so repeated shows do not stack entries; if any check below fails, the list
        // stays empty.
        _listChooseWing.RemoveAll();
        
        BabyConfig.BabyTalent talentSetting = BabyManager.BabyConfig2.talentSetting;
        if (_controller != null && talentSetting != null && talentSetting.talentWingItems != null)
        {
            BabyManager.BabyDetail curBabyDetailData = _controller.GetSelectedBabyDetail();
            if (curBabyDetailData != null && curBabyDetailData.m_pBaby != null)
            {
                LANRAREL.Rpcdata.GBabyStage4Info babyData = curBabyDetailData.m_pBaby as LANRAREL.Rpcdata.GBabyStage4Info;
                // talent_level is 1-based: it must lie in 1..Length and picks entry level-1, so
                // level 3 reads talentWingItems[2]. The order of item_ids matters because each
                // entry's list position is later used as its wing number and mask bit.
                if (babyData != null && 0 < babyData.talent_level && talentSetting.talentWingItems.Length >= babyData.talent_level)
                {
                    Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~talent_level : " + babyData.talent_level);
                    foreach (int wingID in talentSetting.talentWingItems[babyData.talent_level - 1].item_ids)
                    {
                        _listChooseWing.AddItem<ItemPictureRangeTrigger>(new PictureItemView
                        {
                            pictureId = wingID
                        });
                    }
                }
            }
        }
    }


    #endregion
}
