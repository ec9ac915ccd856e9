/*
 * Runs an item selection dialog in two phases. In browsing, rows are clicked by category into a
 * selected set; in the confirm phase only the selected items are listed before they go to
 * ItemSelector. The dialog owns the state its rows read: the selected set, a cache of per-item
 * ItemSelectData so chosen counts survive tab switches, and the current tab. Setting
 * IsConfirmPhase swaps the visible controls and rebuilds the item list, while OnClickItem and
 * OnCountChange keep the three money totals current. Showing the dialog clears selection and cache
 * and starts on the first category.
 */
using UnityEngine;
using ActivityControllers;
using ListItems;

using dd	= ActivityControllers.ItemBagController.ItemSubCategory;
using System.Collections.Generic;

public class UIItemSelectDlg : MBDlgBase 
{
	UIListView		list_item;
	
	
	UILabel			Label_title;
	
	UILabel			Label_title1;
	
	UISprite		sprite_background;
	
	UISprite		Sprite_bar;
	
	UISprite		Sprite_left;
	
	UISprite		Sprite_right;
	
	UIImageButton	button_cancel;
	
	UIImageButton	button_return;
	
	UIImageButton	Button_sale;
	
	UIImageButton	Button_confirm;
	
	UILabel			Label;
	
	UISprite		sprite_adorn01;
	
	UILabel 		Label_coin_G_value;
	
	UILabel 		Label_coin_RBlue_value;
	
	UILabel 		Label_coin_RGolden_value;
	
	UIListView		list_category;
	
	/// <summary>
	/// The current category tab. Category rows compare against it to decide their checked state.
	/// </summary>
	dd				tabSeled;
	
	ItemSelector _controller;
	
	protected override void OnPostInit()	
	{
		list_item = this.GetDlgItem<UIListView>("list_item"); 
		list_item.SetPrefabType<IvtrItemListUI>("item_itemInfo");   
		list_item.DefaultItemType = "item_itemInfo";
		//控件初始化
		Label_title = this.GetDlgItem<UILabel>("Label_title");   

		Label_title1 = this.GetDlgItem<UILabel>("Label_title1"); 

		sprite_background = this.GetDlgItem<UISprite>("sprite_background"); 

		Sprite_bar = this.GetDlgItem<UISprite>("Sprite_bar"); 

		Sprite_left = this.GetDlgItem<UISprite>("Sprite_left"); 

		Sprite_right = this.GetDlgItem<UISprite>("Sprite_right");

		button_cancel = this.GetDlgItem<UIImageButton>("Button_cancel");

		button_return = this.GetDlgItem<UIImageButton>("button_return");

		Button_sale = this.GetDlgItem<UIImageButton>("Button_sale");

		Button_confirm = this.GetDlgItem<UIImageButton>("Button_confirm");

		Label = this.GetDlgItem<UILabel>("Label");

		sprite_adorn01 = this.GetDlgItem<UISprite>("sprite_adorn01");

		Label_coin_G_value = this.GetDlgItem<UILabel>("Label_coin_G_value");

		Label_coin_RBlue_value = this.GetDlgItem<UILabel>("Label_coin_RBlue_value");

		Label_coin_RGolden_value = this.GetDlgItem<UILabel>("Label_coin_RGolden_value");
			
		list_category	= this.GetDlgItem<UIListView>("list_category");
		list_category.SetPrefabType<ItemSelectCategoryUI>("item_category");
		list_category.DefaultItemType = "item_category";
		
		// Rows reach this dialog through their list's Controller, so both lists must point here.
		list_category.Controller 	= this;
		list_item.Controller 	= this;
		//start event
		 
		RegisterEvent();
		_controller	= UIControllerManager.GetUIController<ItemSelector>("UIItemSelectController");
		_controller.SetSelectDlg(this);
	}


	//set event handle 
	HashSet<IvtrItem>		selected				= new HashSet<IvtrItem>();
	/// <summary>
	/// Holds one ItemSelectData per item listed since the dialog opened, so a row's count is kept
	/// when a tab is left and reopened.
	/// </summary>
	Dictionary<IvtrItem, ItemSelectData>			itemCache	= new Dictionary<IvtrItem, ItemSelectData>();
	private	void	RegisterEvent()	
	{
		UIEventListener.Get(Button_confirm.gameObject).onClick	= 
		(GameObject go)=>
		{
			if (_controller != null)
			{
				// bb ends as isBabyItem of the last cached item the set enumerates. id2Num maps
				// each inventory position to its chosen count.
				int bb			= 0;
				Dictionary<int, int> id2Num	= new Dictionary<int, int>();
				foreach (IvtrItem ivtrItem in selected)
				{
					if (itemCache.ContainsKey(ivtrItem))
					{
						bb			= ivtrItem.isBabyItem;
						id2Num[ivtrItem.PosInInventory]	= itemCache[ivtrItem].SelectedCount;
					}
				}
				_controller.Confirm(id2Num, bb);
				
				// After confirming, the selection and the cache are emptied and the dialog hides.
				itemCache.Clear();
		        selected.Clear();
				this.Show(false);
			}
		};
		
		// Phase changes go through the property so the controls and the list are rebuilt.
		UIEventListener.Get(button_return.gameObject).onClick	= (GameObject go)=>{this.IsConfirmPhase	= false;};
		UIEventListener.Get(Button_sale.gameObject).onClick		= (GameObject go)=>{this.IsConfirmPhase	= true;};
	}
	
	
	protected override void OnShowDialog()
	{
		selected.Clear();
		itemCache.Clear();
		
		list_category.RemoveAll();
		//左列 列表
		foreach(dd tab in ItemBagController.GetCategories())
		{
			list_category.AddItem(new InventoryCategoryItemData(){Category = tab});
		}
		
		// Set before IsConfirmPhase so the reload inside the setter filters by the first category.
		tabSeled = ItemBagController.GetCategories()[0];
		IsConfirmPhase	= false;
		UpdateMoney();
		// The sale button starts without its background until an item is selected.
		UIHelper.SetSpriteChildEnabled(Button_sale.gameObject, false, "Background");
	}
	
	//case
	public void OnSelectCategory(dd tab)
	{
		if (tab != tabSeled)
		{
			// The previous tab's row is redrawn while tabSeled still names it. Only then does the
			// tab change and the list reload.
			foreach (DanceGame.ListItemProxy item in list_category)
			{
				if ((item.GetItemData() as InventoryCategoryItemData).Category == tabSeled)
				{
					item.RefreshItemUI();
				}
			}
			
			tabSeled = tab;
			ReloadItem();
		}
	}
	//case 
	public dd GetCurrentCategory()
	{
		return tabSeled;
	}
	//chose
	public void OnClickItem(int pos)
	{
	    IvtrItem item = Game.Instance.Inventory.GetItemAt(pos);
	    // Clicking toggles membership, so a second click on the same position deselects it.
	    if (!HasItem(pos))
	    {
	        selected.Add(item);
	    }
	    else
	    {
	        selected.Remove(item);
	    }
	    
	    UpdateMoney();
	    // The sale button shows its background only while at least one item is selected.
	    UIHelper.SetSpriteChildEnabled(Button_sale.gameObject, selected.Count > 0, "Background");
	}
	public bool HasItem(int pos)
	{
		IvtrItem	item = Game.Instance.Inventory.GetItemAt(pos);
	    return selected.Contains(item);
	}
	public void OnCountChange()
	{
	    UpdateMoney();
	}
	//  list and bulid
	private void ReloadItem()
	{
	    List<IvtrItem>	items	= null;
	    list_item.RemoveAll();
		// The confirm phase lists the selected items whatever their category. Browsing asks the
		// controller to filter the inventory by the tab's subcategory, category and sort rule.
		if (IsConfirmPhase)
		{
			items	= new List<IvtrItem>();
			foreach (IvtrItem IvtrItem in selected)
			{
				items.Add(IvtrItem);
			}
		}
		else
		{
		    if (tabSeled == null)
		    {
		        // Without a tab the list is left empty.
		        return;
		    }
			items	= _controller.FilterInventory(tabSeled.SubCategory, tabSeled.Category0, tabSeled.SortRule); 
		}
		
	    foreach (IvtrItem IvtrItem in items)
	    {
			ItemSelectData	item;
			if (!itemCache.TryGetValue(IvtrItem, out item))
			{
				// An item seen for the first time starts with a count of 1. A cached one keeps its
				// earlier count.
				item	= new ItemSelectData(){ItemPos = IvtrItem.PosInInventory, SelectedCount = 1};
				itemCache[IvtrItem]	= item;
			}
	        list_item.AddItem(item);
	    }
	}

	void UpdateCommonView()
	{
	    NGUITools.SetActive(Label_title.gameObject, !IsConfirmPhase);
		NGUITools.SetActive(Label_title1.gameObject, IsConfirmPhase);
		
		NGUITools.SetActive(button_cancel.gameObject, !IsConfirmPhase);
		NGUITools.SetActive(Button_sale.gameObject, !IsConfirmPhase);
		NGUITools.SetActive(Button_confirm.gameObject, IsConfirmPhase);
		NGUITools.SetActive(button_return.gameObject, IsConfirmPhase);
		NGUITools.SetActive(list_category.gameObject, !IsConfirmPhase);
	}

	void UpdateMoney()
	{
	    int moneyCoin 	= 0;
	    int moneyB		= 0;
	    int moneyRMB	= 0;
	    // Each total is count times unit price per money type: 3 selected at 20 GameCoin add 60.
	    // Items missing from the cache, or of any other money type, add nothing.
	    foreach (IvtrItem item in selected)
	    {
			if (itemCache.ContainsKey(item))
			{
			    switch (item.SellMoneyType)
			    {
			        case Metadata.MoneyType.GameCoin:
			            moneyCoin	+= itemCache[item].SelectedCount * item.SellPrice;
			            break;
						
			        case Metadata.MoneyType.R:
			            moneyRMB	+= itemCache[item].SelectedCount * item.SellPrice;
			            break;
						
			        case Metadata.MoneyType.RBinding:
			            moneyB		+= itemCache[item].SelectedCount * item.SellPrice;
			            break;
			    }
			}
	    }

	    // The RBinding total goes to the blue label and the R total to the golden one.
	    Label_coin_G_value.text = moneyCoin.ToString();
	    Label_coin_RBlue_value.text = moneyB.ToString();
	    Label_coin_RGolden_value.text = moneyRMB.ToString();
	}
		
	private bool _isConfirmPhase;
	public bool IsConfirmPhase
	{
	    get
	    {
	        return _isConfirmPhase;
	    }

	    // The setter is private, so only the buttons and OnShowDialog switch phases. Each switch
	    // redraws the controls and reloads the list.
	    private set
	    {
	        _isConfirmPhase = value;
	        UpdateCommonView();
	        ReloadItem();
	    }
	}
}
