/*
 * List row for one inventory category, shown as a checkbox with bright and dark sprites. Checking
 * it selects the row's category on the parent's item-bag controller. Updates set the sprites and
 * the check state from the row data.
 */
using UnityEngine;

public class InventoryCategoryListItemUI : UIListItemBase {

    UILabel _name;
    UICheckbox check;
    UISprite _spriteSelected;
    UISprite _spriteUnselected;

    private void InitControl()
    {
        // The checkbox field doubles as a first-run flag, so the lookups, the listener and
        // StartOnce happen once per row.
        if (check == null)
        {
            _spriteSelected = this.gameObject.transform.Find("Checkbox_category/Sprite (_icon_top_bright)").GetComponent<UISprite>();
            _spriteUnselected = this.gameObject.transform.Find("Checkbox_category/Sprite (_icon_top_dark)").GetComponent<UISprite>();
            check = this.gameObject.transform.Find("Checkbox_category").GetComponent<UICheckbox>();
            UIEventListener.Get(this.gameObject.transform.Find("Checkbox_category").gameObject).onChecked += OnChecked;
            
            MonoBehaviour[] ms = this.transform.GetComponentsInChildren<MonoBehaviour>(true);

            foreach (MonoBehaviour m in ms)
            {
                App.Layout.IAlphaTarget i = m as App.Layout.IAlphaTarget;
                if (i == null)
                    continue;
                i.StartOnce();
            }
        }
    }

    void OnChecked(GameObject go, bool state)
    {
        // Unchecking does nothing; only a check with a bound proxy selects a category.
        if (state == true && Proxy != null)
        {
            ((ActivityControllers.ItemBagController)Parent.Controller).SelectCategory(Proxy);
        }
    }
    
    protected override void OnUpdateItem(DanceGame.ListItemData itemData)
    {
        ActivityControllers.InventoryCategoryItemData data = (ActivityControllers.InventoryCategoryItemData)itemData;

        InitControl();
        
        if (data != null)
        {
            _spriteSelected.spriteName = data.Category.CheckmarkSprite;
            _spriteUnselected.spriteName = data.Category.BackgroundSprite;
            // The check state follows the proxy's highlight, and Reset is used when the proxy is
            // not highlighted.
            if (Proxy.IsHighlighted())
            {
                check.isChecked = true;
            }
            else
                check.Reset();
        }
    }
}
