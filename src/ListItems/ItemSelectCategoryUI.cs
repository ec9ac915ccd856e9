/*
 * Draws one tab in the category list of UIItemSelectDlg: it paints the tab's sprites from its
 * InventoryCategoryItemData and reports a check to the dialog. The dialog owns which category is
 * current. The file also declares ItemSelectData, the per-row record of inventory position and
 * chosen count that the dialog and IvtrItemListUI share.
 */
using UnityEngine;
using DanceGame;
using ActivityControllers;
using ListItems;
using Gameplay;

public class ItemSelectCategoryUI : UIListItemBase 
{
	private UILabel		_name;
	private UICheckbox	check;
	
	private UISprite	_spriteSelected;
	private UISprite	_spriteUnselected;
	
	/// <summary>
	/// Runs its body once per row, using check as the flag. It also calls StartOnce on every child
	/// script that implements IAlphaTarget, inactive ones included.
	/// </summary>
	protected void InitControl()
	{
		if (check == null)
		{
			_spriteSelected 	= gameObject.transform.Find("Checkbox_category/Sprite (_icon_top_bright)").GetComponent<UISprite>();
			_spriteUnselected 	= gameObject.transform.Find("Checkbox_category/Sprite (_icon_top_dark)").GetComponent<UISprite>();
			check 	= gameObject.transform.Find("Checkbox_category").GetComponent<UICheckbox>();
			UIEventListener.Get(gameObject.transform.Find("Checkbox_category").gameObject).onChecked += OnChecked;
		    MonoBehaviour[] scripts = this.transform.GetComponentsInChildren<MonoBehaviour>(true);
			foreach(MonoBehaviour script in scripts)
			{
				App.Layout.IAlphaTarget start = script as App.Layout.IAlphaTarget;
				if(start == null)
					continue;
				start.StartOnce();
			}
		}
	}
	
	void OnChecked(GameObject go, bool state)
	{
		// Unchecking is ignored. Only the newly checked tab informs the dialog and redraws itself.
		if(state && Proxy != null)
		{
			(Parent.Controller as UIItemSelectDlg).OnSelectCategory((Proxy.GetItemData() as InventoryCategoryItemData).Category);
			UpdateItem(Proxy.GetItemData());
		}
	}
	
	protected override void OnUpdateItem(global::DanceGame.ListItemData d)
	{
		InventoryCategoryItemData dd		= d as InventoryCategoryItemData;
		InitControl();
		if(dd != null)
		{
			_spriteSelected.spriteName	= dd.Category.CheckmarkSprite;
			_spriteUnselected.spriteName	= dd.Category.BackgroundSprite;
			
			// The check state follows the dialog, not the click: only the dialog's current
			// category stays checked, and every other tab is reset.
			if( (Parent.Controller as UIItemSelectDlg).GetCurrentCategory() == dd.Category)
			{
				check.isChecked	 = true;
			}
			else
			{
				check.Reset();
			}
		}
	}
}

namespace ListItems
{
	public class ItemSelectData : global::DanceGame.ListItemData 
	{
		/// <summary>
		/// The inventory slot this row stands for. The dialog and the rows look the item up again
		/// through it.
		/// </summary>
		public int	ItemPos;
		public int	SelectedCount;
	}
}
