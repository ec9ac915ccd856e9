/*
 * Draws one shopping-cart row and edits its item in place: the row's ShopItemCell comes from
 * Proxy.GetData() and the cart's ShopController2 from Parent.Controller. Adornment and equipment
 * rows offer a 7-day or forever price choice, and other rows offer a quantity instead. Each edit
 * updates the controller's totals first and then redraws the row or refreshes the cell. Child
 * controls are looked up, and event handlers registered, on the first OnUpdateItem.
 */
using UnityEngine;
using LANRAREL;
using DanceGame;
using Gameplay;
using ListItems;
using ActivityControllers;
using App.Layout;

public class UIShoppingCartListItem : UIListItemBase
{
    UILabel labelHot;
    UISprite spriteHot;
    UILabel labelNew;
    UISprite spriteNew;
    UILabel labelPrice;
    UILabel labelName;
    UICheckbox check7Day;
    UICheckbox checkForever;
    UIInput labelItemNumber;
    UITexture texture;

	UISprite spriteCoinType;
    UISprite _sp_NameColor;

    /// <summary>
    /// labelHot being null marks the first call, so lookups and event registration happen once per
    /// row.
    /// </summary>
    void _FindCtrls()
    {
        if (labelHot == null)
        {
            labelHot = transform.Find("Checkbox_itemInfo/Label_hot").GetComponent<UILabel>();
            spriteHot = transform.Find("Checkbox_itemInfo/Sprite_hot").GetComponent<UISprite>();
            spriteNew = transform.Find("Checkbox_itemInfo/Sprite_new").GetComponent<UISprite>();
            labelNew = transform.Find("Checkbox_itemInfo/Label_new").GetComponent<UILabel>();
            labelPrice = transform.Find("Checkbox_itemInfo/Label_price").GetComponent<UILabel>();
            labelName = transform.Find("Checkbox_itemInfo/Label_nameTag").GetComponent<UILabel>();
            check7Day = transform.Find("subdialog_timeLimit/Checkbox_7days").GetComponent<UICheckbox>();
            checkForever = transform.Find("subdialog_timeLimit/Checkbox_forever").GetComponent<UICheckbox>();
            labelItemNumber = transform.Find("subdialog_changeNumber/Input").GetComponent<UIInput>();
            spriteCoinType = transform.Find("Checkbox_itemInfo/Sprite_coinType").GetComponent<UISprite>();
			
			texture = transform.Find("Texture").GetComponent<UITexture>();
			texture.material = null;

            _sp_NameColor = transform.Find("Sprite_itemColor").GetComponent<UISprite>();
                        
            _RegisterEvent();
        }
    }    

    /// <summary>
    /// Clamps the typed text to the range 1 to 999 through ValidateNumericInput, passing the
    /// current count, before the totals are recomputed.
    /// </summary>
    void OnChangeInput(GameObject go, string c)
    {
        string numText = labelItemNumber.text;

        ShopItemCell sMallData = Proxy.GetData() as ShopItemCell;
        ShopController2 controller = Parent.Controller as ShopController2;

        if (sMallData != null)
        {
            sMallData.shopItem.ShoppingCount = UIHelper.ValidateNumericInput(labelItemNumber, sMallData.shopItem.ShoppingCount, 1, 999);
            controller.UpdateTotals();
        }
    }
    private void _RegisterEvent()
    {
        UIEventListener.Get(transform.Find("subdialog_changeNumber/Button_add").gameObject).onClick = OnClickAdd;
        UIEventListener.Get(transform.Find("subdialog_changeNumber/Button_minus").gameObject).onClick = OnClickMinus;
        UIEventListener.Get(check7Day.gameObject).onClick = OnClick7Day;
        UIEventListener.Get(checkForever.gameObject).onClick = OnClickForever;
        UIEventListener.Get(transform.Find("Button_delete").gameObject).onClick = OnClickDelete;
        // The input-changed callback drops its own arguments and forwards an empty string.
        UIEventListener.Get(transform.Find("subdialog_changeNumber/Input").gameObject).onInputChanged = 
            (go,input) => { OnChangeInput(go, string.Empty); };
    }

    /// <summary>
    /// Choosing a period changes displayProvider, which decides the displayed price; totals are
    /// recomputed before the cell is refreshed.
    /// </summary>
    private void OnClick7Day(GameObject go)
    {
        ShopItemCell sMallData = Proxy.GetData() as ShopItemCell;
        ShopController2 controller = Parent.Controller as ShopController2;
        sMallData.displayProvider = ItemPriceKind.DAY7;
        controller.UpdateTotals();
        sMallData.Refresh();
    }
    private void OnClickForever(GameObject go)
    {
        ShopItemCell sMallData = Proxy.GetData() as ShopItemCell;
        ShopController2 controller = Parent.Controller as ShopController2;
        sMallData.displayProvider = ItemPriceKind.FOREVER;
        controller.UpdateTotals();
        sMallData.Refresh();
    }

    /// <summary>
    /// Floor of 1: at 1 nothing changes, but the row is still redrawn, so the input shows the
    /// stored count.
    /// </summary>
    void OnClickMinus(GameObject go)
    {
        ShopItemCell sMallData = Proxy.GetData() as ShopItemCell;
        ShopController2 controller = Parent.Controller as ShopController2;
        if (sMallData.shopItem.ShoppingCount > 1)
        {
            sMallData.shopItem.ShoppingCount--;
            controller.UpdateTotals();
            
        }
        Proxy.RefreshContent();
    } 
    /// <summary>
    /// The upper bound is left to ShopController2.ClampShoppingCount, unlike the 1 to 999 range
    /// applied to typed input.
    /// </summary>
    void OnClickAdd(GameObject go)
    {
        ShopItemCell sMallData = Proxy.GetData() as ShopItemCell;
        ShopController2 controller = Parent.Controller as ShopController2;
        sMallData.shopItem.ShoppingCount = ShopController2.ClampShoppingCount(sMallData.shopItem, sMallData.shopItem.ShoppingCount + 1);
        controller.UpdateTotals();
        Proxy.RefreshContent();
    } 

    /// <summary>
    /// Removal is left entirely to the controller.
    /// </summary>
    void OnClickDelete(GameObject go)
    {
        ShopItemCell sMallData = Proxy.GetData() as ShopItemCell;
        ShopController2 controller = Parent.Controller as ShopController2;
        controller.RemoveFromCart(sMallData.shopItem);
    }

    override protected void OnUpdateItem(ListItemData dt)
    {
        ShopItemCell sMallData = dt as ShopItemCell;

        _FindCtrls();

        if (sMallData != null && sMallData.shopItem != null)
        {
            ShopItem item = sMallData.shopItem;
            Metadata.IvtrItemTemplate t = Metadata.Template.GetValue(item.ItemID) as Metadata.IvtrItemTemplate;

            // Without a template the color sprite keeps whatever it showed before.
            if (t != null)
            {
                _sp_NameColor.spriteName = Shop.mapFromColor2Sprite[ColorHelper.ToColor(t.name_color)];
            }
            // New wins over hot: an item with both IsNew and IsHot true shows only the new badge.
            NGUITools.SetActive(labelNew.gameObject, item.IsNew);
            NGUITools.SetActive(spriteNew.gameObject, item.IsNew);
            NGUITools.SetActive(labelHot.gameObject, item.IsHot && !item.IsNew);
            NGUITools.SetActive(spriteHot.gameObject, item.IsHot && !item.IsNew);

            // Period checkboxes and quantity controls are mutually exclusive, chosen by item kind.
            if (item is AdormentShopItem || item is EquipShopItem)
            {
                NGUITools.SetActive(check7Day.gameObject, true);
                NGUITools.SetActive(checkForever.gameObject, true);
                NGUITools.SetActive(transform.Find("subdialog_timeLimit").gameObject, true);
                NGUITools.SetActive(transform.Find("subdialog_changeNumber").gameObject, false);
            }
            else
            {
                NGUITools.SetActive(check7Day.gameObject, false);
                NGUITools.SetActive(checkForever.gameObject, false);
                NGUITools.SetActive(transform.Find("subdialog_timeLimit").gameObject, false);
                NGUITools.SetActive(transform.Find("subdialog_changeNumber").gameObject, true);
            }

            // DAY7 shows Price1 with the 7-day box ticked; any other value shows Price3 with
            // forever ticked.
            if (sMallData.displayProvider == ItemPriceKind.DAY7)
            {
                labelPrice.text = "" + item.Price1;
                check7Day.isChecked = true;
                checkForever.isChecked = false;
            }
            else
            {
                labelPrice.text = "" + item.Price3;
                check7Day.isChecked = false;
                checkForever.isChecked = true;
            }

            UIHelper.SetMoneyIcon(item.MoneyType, spriteCoinType);
            labelName.text = item.Name;
            labelName.color = item.NameColor;
            labelItemNumber.text = "" + item.ShoppingCount;
            // The texture stays transparent until the cell's display reports IsDone, then the
            // display renders into it.
            if (sMallData.itemDisplay == null ||
                !sMallData.itemDisplay.IsDone)
            {
                texture.alpha = 0;
            }
            else
            {
                texture.alpha = 1;
                sMallData.itemDisplay.Render(texture.gameObject);
            }
        }
        
    }
}
