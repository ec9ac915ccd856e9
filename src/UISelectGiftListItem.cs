/*
 * Draws one gift row in UISelectGiftBagDlg: the GiftEntry's name, count, color frame and icon. A
 * checkbox click makes this row's gift the dialog's chosen one. The checked look is read from the
 * dialog's IndexOfGift on each update, not kept in the row.
 */
using UnityEngine;

public class UISelectGiftListItem : UIListItemBase
{
	UILabel			labelName;
	
	UILabel			labelCount;
	
	UISprite		spriteColor;
	
	GameObject		goCount;
	
	UITexture		texture;
	App.Layout.TextureLoader 	currentTexture;
	static App.Layout.TextureLoader.RenderCondition	renderCondition;
	
	UICheckbox		check;
	
	/// <summary>
	/// Finds the child widgets and hooks the click once, using labelName as the done flag.
	/// </summary>
	void _FindCtrl()
	{
		if (null == labelName)
		{
			labelName	= ExtendedGameObject.GetComponentNull<UILabel>(transform, "item/Label_itemName");
			labelCount	= ExtendedGameObject.GetComponentNull<UILabel>(transform, "item/Label_itemNumber");
			spriteColor	= ExtendedGameObject.GetComponentNull<UISprite>(transform, "item/Sprite_itemColor");
			texture		= ExtendedGameObject.GetComponentNull<UITexture>(transform, "item/Texture_itemIcon");
			goCount		= transform.Find("item/Sprite (common_checkbox_a04_background)").gameObject;
			check		= ExtendedGameObject.GetComponentNull<UICheckbox>(transform, "item/Checkbox");
			
			UIEventListener.Get(check.gameObject).onClick	= OnSelect;
		}
	}
	
	void OnSelect(GameObject go)
	{
		UISelectGiftBagDlg	dlg		= Parent.Controller as UISelectGiftBagDlg;
		ActivityControllers.GiftBagController.GiftEntry		gift		= Proxy.GetItemData() as ActivityControllers.GiftBagController.GiftEntry;
		
		if (null != dlg && null != gift)
		{
			// Setting the property redraws the old and new rows and the description.
			dlg.IndexOfGift	= gift.GiftIndex;
		}
	}

	protected override void OnUpdateItem(global::DanceGame.ListItemData data)
	{
		_FindCtrl();
		ActivityControllers.GiftBagController.GiftEntry		gift		= data as ActivityControllers.GiftBagController.GiftEntry;
		if (null != gift && null != Parent)
		{
			UISelectGiftBagDlg		dlg		= Parent.Controller as UISelectGiftBagDlg;
			labelName.text		= gift.Name;
			labelName.color		= gift.NameColor;
			labelCount.text		= gift.Count.ToString();
			// The count label and its background show only for a count above 1.
			NGUITools.SetActive(labelCount.gameObject, gift.Count > 1);
			NGUITools.SetActive(goCount, gift.Count > 1);
			spriteColor.spriteName	= Shop.mapFromColor2Sprite[gift.NameColor];
			
			// The previous icon loader is released before one is started for this gift, so a
			// redrawn row holds one loader.
			if (null != currentTexture)
			{
				currentTexture.Release();
			}
			currentTexture	= new App.Layout.TextureLoader(gift.IconName);
			// The render condition passed here always returns true.
			currentTexture.ApplyWhenReady(texture, new App.Layout.TextureLoader.RenderCondition(()=>{return true;}));
			
			// Only the dialog's chosen gift is checked. Every other row is reset.
			if (dlg.IndexOfGift == gift.GiftIndex)
			{
				check.isChecked	= true;
			}
			else
			{
				check.Reset();
			}
		}
	}
}
