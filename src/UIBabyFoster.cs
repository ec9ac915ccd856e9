/*
 * Shows an aptitude dialog that lists the configured foster items and, on confirm, sends a
 * rise-aptitude request for the selected baby using the chosen row index. Each show rebuilds the
 * list from BabyConfig2.babyFosterItems and resets curItemIdx to -1. curItemIdx is the only
 * selection state: OnFosterConfirm and UpdateButonState both read it. Pay type 0 items are checked
 * against RMoney() before the request is sent. Hiding the dialog unloads the row items.
 */
using UnityEngine;
using Metadata;
using LANRAREL;
using ActivityControllers;
using DanceGame;
using ListItems;
using Gameplay;

/// <summary>
/// Aptitude dialog: the player picks one foster item and raises the baby's aptitude with it.
/// </summary>
public class UIBabyFoster : MBDlgBase 
{
    public const string DialogName = "dialog_aptitude";

    #region Control
    private BabyInfoController _controller;
    private UIListView _listFosterItem;
    private UIImageButton _btnFoster;
    private UIImageButton _btnCancel;
    #endregion

    /// <summary>
    /// -1 means no row is selected. It is public, so other code can set it, and every list refresh
    /// puts it back to -1.
    /// </summary>
    public int curItemIdx = -1;

    #region MBDlgBase Interface
    protected override void OnPostInit()
    {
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
            _listFosterItem = dlg.GetDlgItem<UIListView>("list_aptitude");
            _listFosterItem.SetPrefabType<UIBabyFosterListItem>("item_aptitude");
            _listFosterItem.DefaultItemType = "item_aptitude";

            _controller = UIControllerManager.GetUIController<BabyInfoController>("UIBabyInfoController");
            _listFosterItem.Controller = this;

            _btnFoster = dlg.GetDlgItem<UIImageButton>("Button_confirm");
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

        UIEventListener.Get(_btnFoster.gameObject).onClick += OnFosterConfirm;

        // Rows are unloaded when the dialog hides; OnShowDialog rebuilds them through
        // RefreshBabyFosterList on the next show.
        EventDialogHide += (MBDlgBase dlg) =>
        {
            _listFosterItem.ForeUnloadAllItem();
        };
    }
    #endregion

    #region Click callbacks
    public void OnFosterConfirm(GameObject go)
    {
        // curItemIdx must be a valid row; while it is -1 the confirm click does nothing.
        if (0 <= curItemIdx && curItemIdx < _listFosterItem.Length)
        {
            // The row data is the PictureItemView built in RefreshBabyFosterList, so pictureId
            // holds the config itemID used for the shop lookup.
            PictureItemView fosterUIData = _listFosterItem[curItemIdx].GetItemData() as PictureItemView;
            if (null == fosterUIData)
            {
                return;
            }

            var item = Shop.FindItemInShop(fosterUIData.pictureId);
            if (item != null)
            {
                var money = item.ComputeMoney(1);
                // Only pay type 0 is checked against the balance; any other pay type sends the
                // request without a balance check.
                if ((int)money.PayMoneyType == 0 && money.Price > LocalPlayer.GetInstance().RMoney())
                {
                    // If the recharge prompt does not open, a plain not-enough-money message is
                    // shown instead; in both cases no request goes out.
                    if (!RechargeController.TryPromptRecharge(money.Price, false))
                    {
                        SysMessageController.Popup(Config.Item<ShopWords>().not_enough_money);
                    }                    
                }
                else
                {
                    // When no baby detail or no m_data is available, nothing is sent, but the
                    // dialog still closes below.
                    BabyManager.BabyDetail curBabyDetailData = _controller.GetSelectedBabyDetail();
                    if (curBabyDetailData != null && curBabyDetailData.m_data != null)
                    {
                        // The row index is sent as the item choice, so the list order must match
                        // babyFosterItems.
                        BabyRequests.RiseAptitude(curBabyDetailData.m_data.id, curItemIdx);
                    }
                }
            }
            else
            {
                // An item that is not found in the shop skips pricing entirely, so the request is
                // sent without any balance check.
                BabyManager.BabyDetail curBabyDetailData = _controller.GetSelectedBabyDetail();
                if (curBabyDetailData != null && curBabyDetailData.m_data != null)
                {
                    BabyRequests.RiseAptitude(curBabyDetailData.m_data.id, curItemIdx);
                }
            }



            // Closes after any valid selection, even if the request was not sent because funds
            // were short.
            Show(false);
        }
    }
    #endregion
    
    #region Override Interface
    protected override void OnShowDialog()
    {
        RefreshBabyFosterList();
    }
    #endregion

    #region Refresh item list
    public void RefreshBabyFosterList()
    {
        // The rows are cleared and the index is reset before the new rows are added, so an old
        // index can never point into the new list and the confirm button starts inactive.
        _listFosterItem.RemoveAll();
        curItemIdx = -1;
        UpdateButonState();

        // If babyFosterItems is null, the list stays empty; with Length 0, every confirm then
        // fails the bounds check and does nothing.
        if (BabyManager.BabyConfig2.babyFosterItems != null)
        {
            foreach (var useItem in BabyManager.BabyConfig2.babyFosterItems)
            {
                // Config fields are mapped onto the view: itemID goes to pictureId, itemPriceDesc
                // to caption, itemUsedResult to index and itemUsedDesc to tag.
                _listFosterItem.AddItem<ItemPictureRangeTrigger>(new PictureItemView()
                {
                    pictureId = useItem.itemID,
                    caption = useItem.itemPriceDesc,
                    index = useItem.itemUsedResult,
                    tag = useItem.itemUsedDesc
                });
            }
        }
           
    }
    #endregion

    /// <summary>
    /// The confirm button background is active only while a row is selected.
    /// </summary>
    public void UpdateButonState()
    {
        if (null != _btnFoster)
        {
            if (curItemIdx >= 0)
            {
                UIHelper.SetBackgroundActive(_btnFoster.gameObject, true);
            }
            else
            {
                UIHelper.SetBackgroundActive(_btnFoster.gameObject, false);
            }
        }
    }
}
