/*
 * Runs a purchase dialog over a set of shop items with a bounded quantity. OpenBuy builds a
 * session holding the items, the clamped count bounds, the hidden-shop wording and a callback,
 * then opens the dialog and sets the starting count. The dialog reads this state back through the
 * getters. Name() checks the player's balance for the selected item; when it is enough, it reports
 * the purchase through the callback and closes. The buy count multiplies each item's bundle count.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ActivityControllers
{
    public class HiddenBuyController : ListItems.ControllerBase
    {
        public HiddenBuyController(string k) : base(k)
        {
        }
        public class HiddenBuyItem : global::DanceGame.ListItemData
        {
            public ShopItem Item;
            public int count;
        }
        void OnUIDone(Component obj)
        {
            // Uses the dialog field set through SetDialog, not obj. IsReady here only redraws the
            // dialog.
            dialog.DoModal();
            IsReady();
        }
        UIDlgHiddenBuy dialog;
        // 当前购买数量
        int dpr;
        // 当前购买的物品
        HiddenBuyItem dps;
        // 当前选
        HiddenBuySession dpt;

        /// <summary>
        /// Open flag only; StartRoutine and SetOpen(false) clear it.
        /// </summary>
        bool already_show = false;
        public void SetDialog(UIDlgHiddenBuy p)
        {
            dialog = p;
        }
        public void OpenBuy(int[] ids, int[] counts, int min, int max, int current, PurchaseCallback callback, Metadata.HiddenShopBuyConfig.HiddenShopWord word)
        {
            // Null wording or null ids leave the current session untouched.
            if (word == null || ids == null)
                return;
            // An open dialog is closed before the session is replaced.
            if (IsOpen())
                SetOpen(false);
            // Negative bounds are raised to 0.
            if (min < 0)
                min = 0;
            if (max < 0)
                max = 0;
            dpt = new HiddenBuySession()
            {
                callback = callback,
                minCount = min,
                maxCount = max,
                items = new List<HiddenBuyItem>(),
                hiddenWord = word
            };
            for (int i = 0; i < ids.Length; i++)
            {
                // A missing or short counts array gives a count of 1. For ids {10, 11} with counts
                // {5}, the counts are 5 and 1.
                dpt.items.Add(
                    new HiddenBuyItem()
                    {
                        Item = Shop.FindItemInShop(ids[i]),
                        count = counts != null && counts.Length > i ? counts[i] : 1
                    });
            }
            SetOpen(true);
            // Clamped by SetBuyCount only after the session exists, since the bounds live in it.
            SetBuyCount(current);
        }
        public void SelectItem(HiddenBuyItem item)
        {
            // Both the old and the new row are refreshed, so both redraw.
            HiddenBuyItem showItem = dps;
            dps = item;
            if (showItem != null)
                showItem.Refresh();
            item.Refresh();
        }
        public void StartRoutine()
        {
            already_show = false;
        }
        public void SetOpen(bool show)
        {
            // Selection resets to the first item on every open and close. GetItems needs a session
            // created by OpenBuy.
            already_show = show;
            // select a item
            if (GetItems().Count > 0)
                dps = GetItems()[0];

            // show or hide 
            if (show)
            {
                DanceGame.DialogManager.Instance().GetUI(typeof(UIDlgHiddenBuy), OnUIDone);
            }
            else
            {
                if (dialog != null)
                    dialog.Show(false);
            }
        }
        public void Name()
        {
            // Total cost is Price1 times the item's bundle count times the buy count. A price of
            // 20, a bundle of 5 and a buy count of 2 give 200.
            int mcurrency_max = dps.Item.Price1 * dps.count * dpr;
            int money_amount = global::Gameplay.LocalPlayer.GetInstance().GetMoneyAmount(dps.Item.MoneyType);
            if (mcurrency_max > money_amount)
            {
                // When money is short, only a message pops up and the dialog stays open.
                ListItems.SysMessageController.Popup(global::Metadata.Config.Item<global::Metadata.ShopWords>().not_enough_money);
            }
            else
            {
                // 回调
                if (dpt.callback != null)
                    dpt.callback(dps.Item.ItemID, dps.count * dpr, dpr);
                // Reached after the callback has received the item id, the total amount (5 × 2 =
                // 10 in the example) and the buy count (2). The dialog closes only after such a
                // purchase.
                SetOpen(false);
            }
        }
       
        public void SetBuyCount(int count)
        {
            // Clamps into [minCount, maxCount], checking the maximum first. With bounds 1..5, 9
            // becomes 5 and 0 becomes 1.
            if (count > dpt.maxCount)
                count = dpt.maxCount;
            else if (count < dpt.minCount)
                count = dpt.minCount;
            dpr = count;
            IsReady();
        }
        public void IsReady()
        {
            // Only redraws the dialog, when one is set.
            if (dialog != null)
                dialog.RefreshUI();
        }
        #region kaka  
        public int GetBuyCount()
        {
            return dpr;
        }
        public HiddenBuyItem GetSelectedItem()
        {
            return dps;
        }
        public List<HiddenBuyItem> GetItems()
        {
            return dpt.items;
        }
        public bool IsOpen()
        {
            return already_show;
        }
        public Metadata.HiddenShopBuyConfig.HiddenShopWord GetHiddenWord()
        {
            return dpt.hiddenWord;
        }
        /// <summary>
        /// Per-open state; each OpenBuy replaces it.
        /// </summary>
        class HiddenBuySession
        {
            public int minCount, maxCount;
            public PurchaseCallback callback;
            public List<HiddenBuyItem> items;
            public Metadata.HiddenShopBuyConfig.HiddenShopWord hiddenWord;
        }
        /// <summary>
        /// total_count is the bundle count times the buy count; one_count is the buy count alone.
        /// </summary>
        public delegate void PurchaseCallback(int item_id, int total_count, int one_count);
        #endregion
    }
}
