/*
 * Shows a quick-buy confirmation dialog for one shop item, with labels for the player's balances
 * and the purchase costs and a ShopItemPanel that renders the item and edits its quantity. On init
 * the dialog binds itself to the shared FastBuyController, which then fills it through Refresh,
 * SetMoney and SetPlayerMoney and runs the purchase when Buy is pressed. The panel reaches the
 * same controller through UIControllerManager and calls its IsReady after every quantity change.
 * Refresh depends on OnPostInit having run first, because it uses the panel and title label that
 * OnPostInit creates.
 */
using UnityEngine;
using LANRAREL;
using DanceGame;
using ListItems;
using ActivityControllers;
using App.Layout;

/// <summary>
/// Keeps no purchase state of its own beyond the panel and controller references; every label is
/// written by the public setters below.
/// </summary>
public class UIFastBuyDlg : MBDlgBase
{
    UILabel _labelCash;
    UILabel _labelCashNeeded;
    UILabel _labelBindCash;
    UILabel _labelBindCashNeeded;
    UILabel _labelGameCoin;
    UILabel _labelGameCoinNeeded;

    UILabel _labelTitle;

    ShopItemPanel _item;

	protected override void OnPostInit ()
	{
        Debug.Log("PostInit in UIFastBuyDlg");
	
        _labelCash = GetDlgItem<UILabel>("Label_coin_RGolden_value");
        _labelBindCash = GetDlgItem<UILabel>("Label_coin_RBlue_value");
        _labelGameCoin = GetDlgItem<UILabel>("Label_coin_G_value");

        _labelCashNeeded = GetDlgItem<UILabel>("Label_coinNeed_RGolden_value");
        _labelBindCashNeeded = GetDlgItem<UILabel>("Label_coinNeed_RBlue_value");
        _labelGameCoinNeeded = GetDlgItem<UILabel>("Label_coinNeed_G_value");

        _labelTitle = GetDlgItem<UILabel>("Label_qucikBuyTitle");

        _item = new ShopItemPanel(GetDlgItem("ctrlgroup_quickBuyItem").transform);

        // Cancel only hides the dialog; Buy reads _controller at click time, so assigning the
        // field after these handlers are registered still works.
        GetEventHandler("button_cancel").onClick = go => { Show(false); };
        GetEventHandler("Button_buy").onClick = go => { _controller.StartRoutine(); };
        _controller = UIControllerManager.GetUIController<FastBuyController>("UIFastBuyController");
        _controller.Bind(this);
	}

    /// <summary>
    /// Assigned in OnPostInit and read by the Buy handler.
    /// </summary>
    FastBuyController _controller;

    /// <summary>
    /// Binds the panel at once, so text appears with the texture hidden, then starts loading the
    /// display and queues a check that it is done, paired with a callback that binds again so
    /// RefreshView can render the loaded display.
    /// </summary>
    public void Refresh(ListItemData dat)
    {
        if (_item != null)
        {
            _item.Bind(dat);
        }

        // The cast result is dereferenced without a check, so dat is expected to be a
        // ShopItemCell.
        ShopItemCell data = dat as ShopItemCell;
        data.BindDisplay();

        AsyncTask.Enqueue(null, null, (object context) => { return data.itemDisplay != null && data.itemDisplay.IsDone; },
                                      (object context) => { _item.Bind(dat); return true; });

        // The configured hint is a format string whose {0} receives the item name.
        string title = Metadata.Config.Item<Metadata.ShopWords>().confirm_buy_hint;
        title = string.Format(title, data.shopItem.Name);
        _labelTitle.text = title;
    }

    /// <summary>
    /// Writes the cost figures, in the same cash, bind cash, game coin order as SetPlayerMoney.
    /// </summary>
    public void SetMoney(int cash, int bindcah, int gamecoin)
    {
        _labelCashNeeded.text = cash.ToString();
        _labelBindCashNeeded.text = bindcah.ToString();
        _labelGameCoinNeeded.text = gamecoin.ToString();
    }

    /// <summary>
    /// Writes the player's current balances beside the costs.
    /// </summary>
    public void SetPlayerMoney(int cash, int bindcah, int gamecoin)
    {
        _labelCash.text = cash.ToString();
        _labelBindCash.text = bindcah.ToString();
        _labelGameCoin.text = gamecoin.ToString();
    }

}

namespace ListItems
{
    /// <summary>
    /// Renders one shop item inside the quick-buy dialog and edits its ShoppingCount in place;
    /// every button change re-runs Bind, so the whole view is rebuilt from the item.
    /// </summary>
    public class ShopItemPanel
    {
        UISprite labelItemName;
        UILabel labelPrice;
        UILabel labelName;
        UIInput labelItemNumber;
        UITexture texture;
        UISprite labelCoinType;

        Transform trans;

        private UISprite _sp_NameColor;

        /// <summary>
        /// Two separate bindings: one carries the item, the other the controller, and both point
        /// back to this panel as owner.
        /// </summary>
        ItemBinding _itemBinding = new ItemBinding();
        ItemBinding _controllerBinding = new ItemBinding();

        public ShopItemPanel(Transform t)
        {
            trans = t;
        }

        /// <summary>
        /// labelItemName being null marks the first call, so child lookups and event registration
        /// happen once per panel.
        /// </summary>
        void _FindCtrls()
        {
            if (labelItemName == null)
            {
                _sp_NameColor = trans.Find("Sprite_itemColor").GetComponent<UISprite>();

                labelItemName = trans.Find("ctrlgroup_itemInfo/Checkmark").GetComponent<UISprite>();
                labelPrice = trans.Find("ctrlgroup_itemInfo/Label_price").GetComponent<UILabel>();
                labelName = trans.Find("ctrlgroup_itemInfo/Label_nameTag").GetComponent<UILabel>();
                labelItemNumber = trans.Find("subdialog_changeNumber/Input").GetComponent<UIInput>();
                labelCoinType = trans.Find("ctrlgroup_itemInfo/Sprite_coinType").GetComponent<UISprite>();
                texture = trans.Find("Texture").GetComponent<UITexture>();
                texture.material = null;
                _RegisterEvent();
            }
        }

        private void _RegisterEvent()
        {
            UIEventListener.Get(trans.Find("subdialog_changeNumber/Button_add").gameObject).onClick = OnClickAdd;
            UIEventListener.Get(trans.Find("subdialog_changeNumber/Button_minus").gameObject).onClick = OnClickMinus;
            UIEventListener.Get(labelItemNumber.gameObject).onInputChanged = OnChangeInput;
        }

        /// <summary>
        /// Clamps the typed value to the range 1 to 999 through ValidateNumericInput, passing the
        /// current count, then has the controller re-check readiness.
        /// </summary>
        void OnChangeInput(GameObject go, UIInput input)
        {
            string numText = labelItemNumber.text;

            ShopItemCell sMallData = _itemBinding.Item as ShopItemCell;
            FastBuyController controller = _controllerBinding.Controller as FastBuyController;

            if (sMallData != null)
            {
                sMallData.shopItem.ShoppingCount = UIHelper.ValidateNumericInput(
                    labelItemNumber, sMallData.shopItem.ShoppingCount, 1, 999);
                controller.IsReady();
            }
        }

        /// <summary>
        /// Lowers the count with a floor of 1; at 1 nothing changes, but the panel is still
        /// rebuilt, so the input text returns to the stored count.
        /// </summary>
        void OnClickMinus(GameObject go)
        {
            ShopItemCell sMallData = _itemBinding.Item as ShopItemCell;
            FastBuyController controller = _controllerBinding.Controller as FastBuyController;
            if (sMallData.shopItem.ShoppingCount > 1)
            {
                sMallData.shopItem.ShoppingCount--;
                controller.IsReady();
            }
            _itemBinding.Refresh();
        }
        /// <summary>
        /// Raises the count with a ceiling of 999, the same limit typed input gets.
        /// </summary>
        void OnClickAdd(GameObject go)
        {
            ShopItemCell sMallData = _itemBinding.Item as ShopItemCell;
            FastBuyController controller = _controllerBinding.Controller as FastBuyController;
            if (sMallData.shopItem.ShoppingCount < 999)
            {
                sMallData.shopItem.ShoppingCount++;
                controller.IsReady();
            }
            _itemBinding.Refresh();
        } 

        /// <summary>
        /// Adornment and equipment items hide the quantity controls and all other items show them;
        /// the price shown is Price1. Until the item display reports IsDone the texture is
        /// transparent, so the later rebind queued in UIFastBuyDlg.Refresh is what makes the model
        /// appear.
        /// </summary>
        protected void RefreshView(ListItemData dt)
        {
            ShopItemCell sMallData = dt as ShopItemCell;

            _FindCtrls();

            if (sMallData != null && sMallData.shopItem != null)
            {
                ShopItem item = sMallData.shopItem;
                if (item is AdormentShopItem || item is EquipShopItem)
                {
                    NGUITools.SetActive(trans.Find("subdialog_changeNumber").gameObject, false);
                }
                else
                {
                    NGUITools.SetActive(trans.Find("subdialog_changeNumber").gameObject, true);
                }

                labelPrice.text = "" + item.Price1;
                UIHelper.SetMoneyIcon(item.MoneyType, labelCoinType);
                labelName.text = item.Name;
                labelName.color = item.NameColor;
                labelItemNumber.text = "" + item.ShoppingCount;
                if (sMallData.itemDisplay == null || !sMallData.itemDisplay.IsDone)
                {
                    texture.alpha = 0;
                }
                else
                {
                    texture.alpha = 1;
                    sMallData.itemDisplay.Render(texture.gameObject);
                }
                // The name-color sprite comes from the item template's name_color mapped through
                // Shop.mapFromColor2Sprite.
                Metadata.IvtrItemTemplate t =
                    Metadata.Template.GetValue(item.ItemID) as Metadata.IvtrItemTemplate;
                _sp_NameColor.spriteName = Shop.mapFromColor2Sprite[ColorHelper.ToColor(t.name_color)];
            }
        }

        /// <summary>
        /// Fetches the controller again on every call, stores the item and redraws;
        /// ItemBinding.Refresh routes back here.
        /// </summary>
        public void Bind(ListItemData dat)
        {
            _controllerBinding.Controller = UIControllerManager.GetUIController<FastBuyController>("UIFastBuyController");
            _controllerBinding.Owner = this;
            _itemBinding.Item = dat;
            _itemBinding.Owner = this;
            this.RefreshView(dat);
        }

        /// <summary>
        /// Refresh re-binds the stored item on its owner, which rebuilds the whole view.
        /// </summary>
        private class ItemBinding
        {
            public object Controller;
            public ListItemData Item;
            public ShopItemPanel Owner;

            public void Refresh()
            {
                Owner.Bind(Item);
            }
        }
    }
}
