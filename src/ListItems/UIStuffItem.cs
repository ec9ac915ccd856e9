/*
 * Renders one required-material row of the synthesis dialog and wires its preload range.
 * UIStuffItem binds a UIStuffItemData on each OnUpdateItem and shows the material name, an
 * owned/needed count and its icon; a tap opens the item description through the synthesis
 * controller. StuffItemRangeHandler is the proxy the material list creates for each row. It
 * forwards preload-range enter and exit to the row data, which owns the icon that OnUpdateItem
 * later renders.
 */
using UnityEngine;
using DanceGame;
using ListItems;
using ActivityControllers;
using App.Layout;
using Object = UnityEngine.Object;
using Color = UnityEngine.Color;

internal class UIStuffItem : UIListItemBase
{
    UIStuffItemData item = null;
 	private GameObject Button = null;
    private UILabel Label_itemName = null;
    private UILabel Label_meterialNumber = null;
    private UITexture Texture_itemIcon = null;
    private UISprite nameColor_Sprite = null;
    
    private bool firstupdate = true;

    /// <summary>
    /// Child lookups run once, from the first OnUpdateItem. The click closure reads the item field
    /// when tapped, so it passes the material ID and icon of whatever data the row was last bound
    /// to.
    /// </summary>
    private void _InitUIComponent()
    {
    	this.Label_meterialNumber = this.transform.GetChildByName("Label_meterialNumber").GetComponent<UILabel>();
        this.Label_itemName = this.transform.GetChildByName("Label_itemName").GetComponent<UILabel>();
        this.Texture_itemIcon = this.transform.GetChildByName("Texture_itemIcon").GetComponent<UITexture>();
        this.Button = this.transform.GetChildByName("Button").gameObject;
        UIEventListener.Get(Button).onClick = (UnityEngine.GameObject g) =>
        {
            SyntheticController uiSyntheticController = UIControllerManager.GetUIController<SyntheticController>("UISyntheticController");
            uiSyntheticController.ShowItem(item.meterial.itemID,item.itemIcon);

        };
        nameColor_Sprite = this.transform.GetChildByName("Sprite_itemColor").GetComponent<UISprite>();
    }

    protected override void OnUpdateItem(ListItemData data)
    {
    	if(firstupdate)
    	{
    		_InitUIComponent();
            firstupdate = false;
    	}
        item = data as UIStuffItemData;
    	if(item!=null)
    	{
    		Metadata.Template temper = Metadata.Template.GetValue(item.meterial.itemID);
            if (null != temper)
            {
                this.Label_itemName.text = temper.name;
            }
            else
            {
                // A missing template falls back to the raw ID, e.g. "ID=1203".
                this.Label_itemName.text = "ID=" + item.meterial.itemID;
            }
            
	        int count = GameSingleton.GetZeroTypeBagItems().CountAvailableById(item.meterial.itemID);
	        // Shows owned over needed. Owning 3 of 5 shows "3/5" in red; owning 5 or more turns it
	        // green.
	        this.Label_meterialNumber.text = count + "/" + item.meterial.itemNum;
	        this.Label_meterialNumber.color = (item.meterial.itemNum > count) ? UnityEngine.Color.red : UnityEngine.Color.green;
            if (item.itemIcon != null && item.itemIcon.IsDone)
            {
                item.itemIcon.Render(Texture_itemIcon.gameObject);
            }
            else
            {
                // Until the row data's icon has finished loading, the texture is made transparent
                // instead of rendered.
                Texture_itemIcon.alpha = 0.0f;
            }
	        
	        Metadata.IvtrItemTemplate temp = Metadata.Template.GetValue(item.meterial.itemID) as Metadata.IvtrItemTemplate;
	        if(temp!=null)
	        {
	        	// The name-colour sprite is set only for inventory templates; for any other
	        	// template it keeps whatever it showed before.
	        	nameColor_Sprite.spriteName = Shop.mapFromColor2Sprite[ColorHelper.UintToColor(temp.name_color)];
	        }
    	}
    }
}

namespace ListItems
{
    public class StuffItemRangeHandler : ListItemProxy
    {
        public StuffItemRangeHandler()
        {
            // Both callbacks cast the row data to UIStuffItemData, so this handler is meant to be
            // added only with that data type.
            this.AddPreloadRange(2f, 2f, 1.5f, 1.5f, OnRangeEnter, OnRangeExit);
        }

        private static bool OnRangeEnter(ListItemProxy proxy)
        {
            UIStuffItemData data = proxy.GetItemData() as UIStuffItemData;
            data.OnEnterPreloadRange();
            return true;
        }

        private static bool OnRangeExit(ListItemProxy proxy)
        {
            UIStuffItemData data = proxy.GetItemData() as UIStuffItemData;
            data.OnExitPreloadRange();
            return true;
        }
    }
}
