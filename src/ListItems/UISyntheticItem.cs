/*
 * Renders one formula row in the quick-synthesis list and wires its preload range. UISyntheticItem
 * binds a UISyntheticItemData and names the row after the formula's first result item, colouring
 * it from the formula; a tap opens the full synthesis dialog for that formula.
 * QuickItemRangeHandler is the per-row proxy the list adds. It forwards preload-range enter and
 * exit to the row data, which owns the icon download.
 */
using UnityEngine;
using DanceGame;
using ListItems;
using App.Layout;

using Object = UnityEngine.Object;
using Color = UnityEngine.Color;

internal class UISyntheticItem : UIListItemBase
{
	private UISyntheticItemData item = null;
    private GameObject Button = null;
    private UILabel Label_itemName = null;
    private UITexture Texture_itemIcon = null;
    private UISprite NameColorSprite = null;
    private bool firstupdate = true;
    
    private void _InitUIComponent()
    {
    	this.Button = this.transform.GetChildByName("Button").gameObject;
        this.Label_itemName = this.transform.GetChildByName("Label_itemName").GetComponent<UILabel>();
        this.Texture_itemIcon = this.transform.GetChildByName("Texture_itemIcon").GetComponent<UITexture>();
        this.NameColorSprite = this.transform.GetChildByName("Sprite_itemColor").GetComponent<UISprite>();
    }
    protected override void OnUpdateItem(ListItemData data)
    {
    	if(firstupdate)
    	{
    		_InitUIComponent();
            // Registered once, together with the child lookups. The handler reads the item field
            // when tapped and passes the label text, so the dialog opens with the same name this
            // row shows, including the "ID=" fallback.
            UIEventListener.Get(Button).onClick = (GameObject g) =>
            {
            	if (this.item != null)
                {
                    SyntheticController uiSyntheticController = UIControllerManager.GetUIController<SyntheticController>("UISyntheticController");
                    uiSyntheticController.OpenSynthetic(this.Label_itemName.text, this.item.synthesisInfo);
                }
            };
    		firstupdate = false;
    	}
    	item = data as UISyntheticItemData;
        if (this.item != null)
        {
            // Only the first result item names the row; a formula with more results shows just
            // that one.
            Metadata.IvtrItemTemplate temp = Metadata.Template.GetValue(this.item.synthesisInfo.syntheticItems[0].itemID) as Metadata.IvtrItemTemplate;
            
            // The label colour comes from the formula's own name_color, while the sprite below
            // uses the result template's name_color.
            this.Label_itemName.color = ColorHelper.UintToColor (
                item.synthesisInfo.name_color);
            this.Label_itemName.text = temp != null ? temp.name : "ID=" + this.item.synthesisInfo.syntheticItems[0].itemID;
            if (this.item.itemIcon != null && this.item.itemIcon.IsDone)
            {
                this.item.itemIcon.Render(Texture_itemIcon.gameObject);
            }
            else
            {
                Texture_itemIcon.alpha = 0.0f;
            }
            if (temp != null)
                this.NameColorSprite.spriteName = Shop.mapFromColor2Sprite[ColorHelper.UintToColor(temp.name_color)];
        }
    }
}

namespace ListItems
{
    public class QuickItemRangeHandler : ListItemProxy
    {
        public QuickItemRangeHandler()
        {
            // As with the material rows, both callbacks cast to UISyntheticItemData, the type
            // UIQuickSynthetic adds.
            this.AddPreloadRange(2f, 2f, 1.5f, 1.5f, OnRangeEnter, OnRangeExit);
        }

        private static bool OnRangeEnter(ListItemProxy proxy)
        {
            UISyntheticItemData data = proxy.GetItemData() as UISyntheticItemData;
            data.OnEnterPreloadRange();
            return true;
        }

        private static bool OnRangeExit(ListItemProxy proxy)
        {
            UISyntheticItemData data = proxy.GetItemData() as UISyntheticItemData;
            data.OnExitPreloadRange();
            return true;
        }
    }
}
