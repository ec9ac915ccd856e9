/*
 * Runs the feeding dialog: it lists the controller's feed items, checks the player's funds for the
 * selected item, and sends the stage-specific feed request. The list's controller is this dialog,
 * so each UIBabyUseListItem reaches back here to update the remaining-count label, the use
 * button's background and the clear-cooldown action. Selection state lives in
 * BabyInfoController.SelectedIndex, which list items set and OnUseItemConfirm reads. OnSetItems
 * and RefreshOtherList work as a pair through an MBShowItemDisplay component attached to the list
 * object.
 */
using UnityEngine;
using System.Collections.Generic;
using Metadata;
using LANRAREL;
using ActivityControllers;
using DanceGame;
using ListItems;
using Gameplay;
using App.Layout;

public class UIBabyFeed : MBDlgBase 
{
    public const string DialogName = "dialog_feed";

    #region Control
    private BabyInfoController _controller;
    private UIListView _listFeedItem;
    private UILabel _labelNumLeft;
    private UILabel _labelNumDesc;
    private UIImageButton _btnUsing;
    private UIImageButton _btnCancel;
    #endregion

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
            _listFeedItem = dlg.GetDlgItem<UIListView>("list_milk");
            _listFeedItem.SetPrefabType<UIBabyUseListItem>("item_milk");
            _listFeedItem.DefaultItemType = "item_milk";

            _controller = UIControllerManager.GetUIController<BabyInfoController>("UIBabyInfoController");
            // Unlike the wing dialog, this list's controller is the dialog itself;
            // UIBabyUseListItem casts Parent.Controller to UIBabyFeed and skips its count and
            // cooldown updates when that cast fails.
            _listFeedItem.Controller = this;
            _labelNumLeft = dlg.GetDlgItem<UILabel>("Label_surplusNum");
            _labelNumDesc = dlg.GetDlgItem<UILabel>("Label_surplus");

            _btnUsing = dlg.GetDlgItem<UIImageButton>("Button_confirm");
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

        UIEventListener.Get(_btnUsing.gameObject).onClick += OnUseItemConfirm;
   
        EventDialogHide += (MBDlgBase dlg) =>
        {
            _listFeedItem.ForeUnloadAllItem();
        };
    }
    #endregion

    #region Click callbacks
    public void OnUseItemConfirm(GameObject go)
    {
        int feedItemIndex = _controller.SelectedIndex;
        long curBaybUID = _controller.FeedHintTargetId;
        // A negative SelectedIndex means nothing is checked; only a hint is shown, and the dialog
        // stays open.
        if (0 > feedItemIndex)
        {
            SysMessageController.Popup(BabyManager.BabyConfig2.feed_select_hint, PopupMessage.MessageBoxStyle.Default, true);
        }
        else
        {
            // The selected index also indexes CurrentFeedItems, so the list order must match it.
            // If the item is not in the shop, the method returns with no request and no message.
            var item = Shop.FindItemInShop(_controller.CurrentFeedItems[feedItemIndex].itemID);
            if (item != null)
            {
                var money = item.ComputeMoney(1);
                // Pay type 0 is checked against RMoney(); when funds are short the recharge prompt
                // is tried first, and a plain message is shown only if it does not open.
                if ((int)money.PayMoneyType == 0 && money.Price > LocalPlayer.GetInstance().RMoney())
                {
                    if (!RechargeController.TryPromptRecharge(money.Price, false))
                    {
                        SysMessageController.Popup(Config.Item<ShopWords>().not_enough_money);
                    }

                    return;
                }
                else if (money.PayMoneyType == MoneyType.RBinding || money.PayMoneyType == MoneyType.RAll)
                {
                    if (money.Price > LocalPlayer.GetInstance().BindingMoney())
                    {
                        SysMessageController.Popup(Config.Item<ShopWords>().not_enough_money);
                        return;
                    }
                }
            }
            else
            {
                return;
            }

            // Reached only when the funds checks pass; the hint is built for the chosen index
            // before any request is sent.
            _controller.BuildFeedHint(feedItemIndex);

            switch (_controller.CurrentStage)
            {
                case BabyManager.BabyStage.Cradle: 
                    BabyRequests.FeedCradle(curBaybUID, feedItemIndex);
                    break;
                case BabyManager.BabyStage.Infant: 
                    BabyRequests.FeedInfant(curBaybUID, feedItemIndex);
                    break;
                case BabyManager.BabyStage.Adult:
                    LANRAREL.Rpcdata.GBabyStage4Info curBaby = _controller.CurrentBabyData as LANRAREL.Rpcdata.GBabyStage4Info;
                    if (null != curBaby)
                    {
                        // growthMaxValues[2] serves as the adult energy cap. At or above it, the
                        // full hint is shown and no request is sent, but the dialog still closes
                        // below.
                        if (BabyManager.BabyConfig2.growthMaxValues[2] <= curBaby.energy_value)
                        {
                            SysMessageController.Popup(BabyManager.BabyConfig2.eat_full_hint, PopupMessage.MessageBoxStyle.Default, true);
                        }
                        else
                        {
                            BabyRequests.FeedAdult(curBaybUID, feedItemIndex);
                        }
                    }

                    break;
                default:break;
            }

            // Closes after every stage branch, including the default one, which sends nothing.
            Show(false);
        }
    }
    #endregion

    #region Override Interface
    protected override void OnShowDialog()
    {
        RefreshBabyFeedList();
    }
    #endregion

    #region Refresh item list
    
    public void RefreshBabyFeedList()
    {
        RefreshItemList();
    }

    public void RefreshItemList()
    { 
        // The remaining-count labels are hidden for the Adult stage, which matches
        // UIBabyUseListItem: it refreshes counts and cooldowns only for Cradle and Infant.
        if (_controller.CurrentStage == BabyManager.BabyStage.Adult)
        {
            NGUITools.SetActive(_labelNumDesc.gameObject, false);
            NGUITools.SetActive(_labelNumLeft.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(_labelNumDesc.gameObject, true);
            NGUITools.SetActive(_labelNumLeft.gameObject, true);
        }

        _listFeedItem.RemoveAll();
        foreach (PictureItemView aData in _controller.FeedItems)
        {
            _listFeedItem.AddItem<ItemPictureRangeTrigger>(aData);
        }
    }

    public void OnSetItems()
    {
        // Item roots are looked up by name as item_milk1..item_milkN, so the list must already
        // hold one child per feed item under those names. Each call adds a new MBShowItemDisplay
        // to the list object, and RefreshOtherList fetches one with GetComponent.
        DebugLog.Assert(_listFeedItem.Length == _controller.FeedItems.Count);

        int itemCount = _listFeedItem.Length;
        Debug.Log("~~~~OnSetItem>>" + itemCount +"~~~~~~");
        GameObject[] itemRootObjs = new GameObject[itemCount];
        UITexture[] itemTextures = new UITexture[itemCount];
        UILabel[] itemLabels = new UILabel[itemCount];
        for (int i = 0; i < itemCount; i++)
        {
            itemRootObjs[i] = _listFeedItem.transform.Find("item_milk" + (i + 1).ToString()).gameObject;
            GameObject itemTextureObj = itemRootObjs[i].transform.Find("Texture").gameObject;
            itemTextures[i] = itemTextureObj.GetComponent<UITexture>();
            GameObject itemLabelObj = itemRootObjs[i].transform.Find("Label_name").gameObject;
            itemLabels[i] = itemLabelObj.GetComponent<UILabel>();

        }

        MBShowItemDisplay mbShowItemDisplay = _listFeedItem.gameObject.AddComponent<MBShowItemDisplay>();
        mbShowItemDisplay.Init(itemRootObjs, itemTextures, itemLabels);
    }

    public void RefreshOtherList()
    {
        MBShowItemDisplay mbShowItemDisplay = _listFeedItem.gameObject.GetComponent<MBShowItemDisplay>();
        if (null != mbShowItemDisplay && null != _controller.CurrentFeedItems)
        {
            List<int> showItemIds = new List<int>();
            // Collects ids for the first min(list length, CurrentFeedItems.Length) entries; e.g. 4
            // list entries and 3 feed items give 3 ids.
            for (int i = 0; i < _listFeedItem.Length; i++)
            {
                if (i < _controller.CurrentFeedItems.Length)
                {
                    showItemIds.Add(_controller.CurrentFeedItems[i].itemID);
                }
            }

            mbShowItemDisplay.SetItem(showItemIds.ToArray());
        }
    }

    public void UpdateRestFeedCount(int num)
    {
        if (null != _labelNumLeft)
        {
            _labelNumLeft.text = num.ToString();
        }
    }

    public void UpdateButonState(bool IsCooling)
    {
        if (null != _btnUsing)
        {
            // The background is set active only when the argument is true and an item is selected.
            // UIBabyUseListItem passes true once the cooldown has run out with feeds left, and
            // false otherwise.
            if (IsCooling && -1 < _controller.SelectedIndex)
            {
                UIHelper.SetBackgroundActive(_btnUsing.gameObject, true);
            }
            else
            {
                UIHelper.SetBackgroundActive(_btnUsing.gameObject, false);
            }
        }
    }

    public int GetSelectedFeedItem()
    {
        return _controller.SelectedIndex;
    }

    /// <summary>
    /// Wired to each list item's clear-cooldown button; the controller does the work.
    /// </summary>
    public void OnButtonClearFeedCooling(GameObject go)
    {
        if (_controller != null)
        {
            _controller.ClearFeedCooldown();
        }
    }
    #endregion
}
