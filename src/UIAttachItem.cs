/*
 * List row that shows an ItemSlot. Each update writes the item's template name and its count. The
 * icon is rendered only when the slot's display has finished downloading. A colour sprite is
 * chosen from the template's name colour. Child widgets are looked up once in Awake.
 */
using UnityEngine;



using ListItems;

public class UIAttachItem : UIListItemBase
{
	
	UILabel Label_itemNumber;
	UITexture Texture_itemIcon;
    UISprite _nameColor_Sprite;
	void Awake() 
	{
		_InitUIComponent();
	}
	
	void _InitUIComponent()
	{
		// All three children must exist, since each result is dereferenced without a check.
		Label_itemNumber = transform.Find("Label_itemNumber").GetComponent<UILabel>();
		Texture_itemIcon = transform.Find("Texture_itemIcon").GetComponent<UITexture>();
        _nameColor_Sprite = transform.Find("Sprite_itemColor").GetComponent<UISprite>();

	}
	
	protected override void OnUpdateItem (global::DanceGame.ListItemData data)
	{
		var _attach = data as ItemSlot;
		
		if(_attach != null )
		{
			// The name label is optional and is looked up again on every update.
			UnityEngine.Transform Label_itemName = transform.Find("Label_itemName");
			if (Label_itemName != null ) {
				Label_itemName.GetComponent<UILabel>().text = global::Metadata.Template.GetValue( _attach.ItemId ).name;
				
				
			}
			
			Label_itemNumber.text = _attach.ItemCount.ToString();
			if( _attach.Display != null && _attach.Display.IsDone )
			{
				
				_attach.Display.Render( Texture_itemIcon.gameObject );
						
			}
			else
			{
				// The icon stays invisible until a later update finds the slot's display done.
				Texture_itemIcon.alpha =0;
			}
			
			Metadata.IvtrItemTemplate item = ( global::Metadata.Template.GetValue( _attach.ItemId ) as Metadata.IvtrItemTemplate);
			if (item != null)
			{
				var spriteName = Shop.mapFromColor2Sprite[global::App.Layout.ColorHelper.ToColor(item.name_color)];
	            _nameColor_Sprite.spriteName = spriteName;
			}
			
			
		}
	}
	
	
}
