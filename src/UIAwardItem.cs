/*
 * Binds an award row's icon, name, count and color frame to AwardItemData2. The first update looks
 * up the child widgets. The icon is drawn only once its display has finished downloading; until
 * then it is hidden with zero alpha.
 */
using UnityEngine;
using Metadata;
using DanceGame;
using ListItems;
using App.Layout;

public class UIAwardItem : UIListItemBase {
    
    private UITexture Texture_itemIcon;
    private UILabel Label_nameTag;
    private UILabel Label_Number;  

    private bool firstupdate = true;

    private void _InitUIComponent()
    {
        Transform trans = transform.Find("Texture_itemIcon");
        if (trans != null)
        {
            Texture_itemIcon = trans.GetComponent<UITexture>();
			// This runs once per row because of firstupdate, so each row gets its own material
			// using this shader.
			Texture_itemIcon.material = new Material (Shader.Find ("Unlit/Transparent Colored"));
        }
        trans = transform.Find("Label_nameTag");
        if (trans != null)
        {
            Label_nameTag = trans.GetComponent<UILabel>();
        }
        trans = transform.Find("Label_Number");
        if (trans != null)
        {
            Label_Number = trans.GetComponent<UILabel>();
        }
    }

    protected override void OnUpdateItem(ListItemData data)
    {
		if(firstupdate) {
			_InitUIComponent();
			firstupdate = false;
		}

		AwardItemData2 _detailData = data as AwardItemData2;
		if (_detailData != null)
        {
			// Display is built by the data's Refresh. Until it reports done, the icon stays
			// invisible, and a later update after the download draws it.
			if (_detailData.Display != null && _detailData.Display.IsDone) {
				_detailData.Display.Render(Texture_itemIcon.gameObject);
			}else{

				Texture_itemIcon.alpha = 0;
			}
            
            Label_nameTag.text = _detailData.ItemTemplate.name;
            Label_nameTag.color = ColorHelper.ToColor(_detailData.ItemTemplate.name_color);
			
			Label_Number.text = _detailData.Award.itemNum.ToString();

			// The frame sprite name comes from the shop's color-to-sprite map, keyed by the same
			// converted name color used for the label above.
			Label_nameTag.transform.parent.Find("Sprite_itemColor").GetComponent<UISprite>().spriteName = Shop.mapFromColor2Sprite[ColorHelper.ToColor(_detailData.ItemTemplate.name_color)];

        }
    }
}
