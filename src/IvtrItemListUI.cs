/*
 * Draws one inventory row in the item selection dialog and turns its clicks into changes to that
 * row's ItemSelectData. OnUpdateItem wires the controls once through InitCtrl. It then reads the
 * inventory item at ItemPos, plus the owning UIItemSelectDlg's phase and selection, to decide what
 * is shown. The add, minus and typed-number handlers keep SelectedCount between 0 and the stack
 * size. Each of them calls the dialog's OnCountChange so the money totals follow. Every handler
 * reaches the dialog through the list parent's Controller cast to UIItemSelectDlg.
 */
using System;
using UnityEngine;
using ActivityControllers;
using ListItems;
using Gameplay;

public class IvtrItemListUI : UIListItemBase 
{
	private GameObject check;
	private GameObject spriteSelected;
	private UIInput count; 
	private UILabel price;
	
	private GameObject 		goAdd;
	private GameObject 		goMinus;
	private UISprite		spriteMoney;
	private ItemInfoView		displayer;
	
	/// <summary>
	/// Finds the child widgets and hooks the events the first time the row is drawn. The check
	/// field doubles as the done flag, so a row object wires its handlers only once, however often
	/// it is updated.
	/// </summary>
	private	void	InitCtrl()
	{
		if (check == null)
		{
			displayer	= new ItemInfoView();
			check = transform.Find("Checkbox_itemInfo").gameObject;
			spriteSelected = transform.Find("Checkbox_itemInfo/Sprite_use").gameObject;
			count = ExtendedGameObject.GetComponentNull<UIInput>(transform, "subdialog_changeNumber/Input");
			spriteMoney	= ExtendedGameObject.GetComponentNull<UISprite>(transform, "Checkbox_itemInfo/Sprite_coinType");
			
			displayer.NameLabel = transform.Find("Checkbox_itemInfo/Label_nameTag").GetComponent<UILabel>();
			price = transform.Find("Checkbox_itemInfo/Label_price").GetComponent<UILabel>();
			displayer.IconTexture = transform.Find("Texture").GetComponent<UITexture>();
			displayer.ColorFrame = transform.Find("Sprite_itemColor").GetComponent<UISprite>();
			
			goAdd		= this.transform.Find("subdialog_changeNumber/Button_add").gameObject;
			goMinus		= this.transform.Find("subdialog_changeNumber/Button_minus").gameObject;
			
			UIEventListener.Get(goAdd).onClick 	= OnAdd;
			UIEventListener.Get(goMinus).onClick = OnMinus;
			
			UIEventListener.Get(count.gameObject).onInputChanged	= 	(GameObject go, UIInput input)=>
			{
				OnInputChange(go, input.text);
			};
			
			UIEventListener.Get(check.gameObject).onClick	= OnClickItem;
			UIHintListener.AttachHint(check.gameObject, OnHint);
		    displayer.IconTexture.material = null;
		}
	}
	
	void OnMinus(GameObject go)
	{
		ItemSelectData  itemHolder	= Proxy.GetItemData() as ItemSelectData;
		if(itemHolder != null)
		{
		    // The count never drops below zero. At 0 a click leaves the count unchanged but still
		    // refreshes the totals and the text.
		    if (itemHolder.SelectedCount > 0)
		    {
		        itemHolder.SelectedCount--;
		    }
	
	        (this.Parent.Controller as UIItemSelectDlg).OnCountChange();
	        count.text			= itemHolder.SelectedCount.ToString();
		}
	}
	
	void OnAdd(GameObject go)
	{
		ItemSelectData itemholder	= Proxy.GetItemData() as ItemSelectData;
		if(itemholder != null)
		{
		    IvtrItem item		= Game.Instance.Inventory.GetItemAt(itemholder.ItemPos);
		    // Caps the count at the stack size: with 5 in the stack and 5 selected, a click keeps
		    // 5. A missing inventory item also blocks the increment.
		    if (item != null && itemholder.SelectedCount < item.Count)
		    {
		        itemholder.SelectedCount++;
		    }
	
	    	(this.Parent.Controller as UIItemSelectDlg).OnCountChange();
	        count.text	 		= itemholder.SelectedCount.ToString();
		}
	}
	
	void OnClickItem(GameObject go)
	{
		ItemSelectData	itemHolder		= Proxy.GetItemData() as ItemSelectData;
	    // In the confirm phase rows are read-only, so clicks do nothing.
	    if (itemHolder != null && !(this.Parent.Controller as UIItemSelectDlg).IsConfirmPhase)
	    {
	        (this.Parent.Controller as UIItemSelectDlg).OnClickItem(itemHolder.ItemPos);
	        // Called after the dialog has toggled this position, so the row is refreshed against
	        // the updated selection.
	        itemHolder.Refresh();
	    }
	}
	
	//用户数字改变
	void OnInputChange(GameObject go, string c)
	{
	        ItemSelectData  itemHolder = Proxy.GetItemData() as ItemSelectData;
			if(itemHolder != null)
			{
				IvtrItem item	= Game.Instance.Inventory.GetItemAt(itemHolder.ItemPos);
				if(item != null)
				{
	           		// ValidateNumericInput gets the input, the old count and the range 0 to the
	           		// stack size, and its result becomes the new count.
	           		itemHolder.SelectedCount	= UIHelper.ValidateNumericInput(count, itemHolder.SelectedCount, 0, item.Count);
				}
				else
				{
					// With no item at this position the typed text is dropped and the stored count
					// is written back.
					count.text	= itemHolder.SelectedCount.ToString();
				}
	        	(this.Parent.Controller as UIItemSelectDlg).OnCountChange();
			}
	}
	
	void OnHint()
	{
		ItemSelectData  itemHolder = Proxy.GetItemData() as ItemSelectData;
		if(itemHolder != null)
		{
			IvtrItem item	= Game.Instance.Inventory.GetItemAt(itemHolder.ItemPos);
			if(item != null)
			{
		    	// The hint is anchored to the checkbox's box collider.
		    	ItemHintController.Show(item.ID, check.collider as BoxCollider);
			}
		}
	}

	protected override void OnUpdateItem(DanceGame.ListItemData d)
	{
		ItemSelectData data	= d as ItemSelectData;
		if(data != null)
		{
			InitCtrl();
		    // Selection is held by the dialog, which looks it up by the inventory item and not by
		    // this data object.
		    bool isSelected 	= (this.Parent.Controller as UIItemSelectDlg).HasItem(data.ItemPos);
			IvtrItem	ivItem	= Game.Instance.Inventory.GetItemAt(data.ItemPos);
		    displayer.Bind(data.ItemPos);
		       
		    NGUITools.SetActive(check.gameObject, true);
		
		    // In the confirm phase the input and both buttons lose their backgrounds, the buttons
		    // are hidden and the selected mark is off.
		    UIHelper.SetSpriteChildEnabled(count.gameObject, !(this.Parent.Controller as UIItemSelectDlg).IsConfirmPhase, "Background");
		    UIHelper.SetSpriteChildEnabled(goAdd, !(this.Parent.Controller as UIItemSelectDlg).IsConfirmPhase, "Background");
		    UIHelper.SetSpriteChildEnabled(goMinus, !(this.Parent.Controller as UIItemSelectDlg).IsConfirmPhase, "Background");	
		    NGUITools.SetActive(spriteSelected, !(this.Parent.Controller as UIItemSelectDlg).IsConfirmPhase && isSelected);
			// The count stepper (the parent of the add button) appears only for a selected item
			// whose template allows stacks above 1. With pilelimit 1 it stays hidden.
			NGUITools.SetActive(goAdd.transform.parent.gameObject, (isSelected && ivItem != null && ivItem.BackupTemplate.pilelimit > 1));
		    NGUITools.SetActive(goAdd, !(this.Parent.Controller as UIItemSelectDlg).IsConfirmPhase);
		    NGUITools.SetActive(goMinus, !(this.Parent.Controller as UIItemSelectDlg).IsConfirmPhase);
		
		    count.text 			= data.SelectedCount.ToString();
			if(ivItem != null)
			{
			    UIHelper.SetMoneyIcon(ivItem.SellMoneyType, spriteMoney);
				// Shows the per-unit sell price. The dialog sums the totals per money type.
				price.text 			= ivItem.SellPrice.ToString();
			}
		}
	}
}
