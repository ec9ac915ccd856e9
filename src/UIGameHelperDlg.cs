/*
 * Game helper dialog with a category list and an element list for the selected category. On init
 * it fills the categories from the controller's StartRoutine, selects the first one, then
 * registers with the controller. Category rows call SetCurrentCategory, which rebuilds the element
 * list. Element rows call Execute, which forwards to TryApplyElement. Showing the dialog scrolls
 * the category list to the current category.
 */
using UnityEngine;
using Metadata;
using DanceGame;
using ActivityControllers;
using ListItems;

public class UIGameHelperDlg : MBDlgBase
{
	UICtrlGroup ctrlgroup_accumulate;
	UILabel Label_option;
	UIListView list_helpName;
	UISprite SlicedSprite_left;
	UISprite SlicedSprite_right;
	UISprite sprite_background;
	UISprite sprite_background1;
	UIImageButton button_return;
	UIListView list_reward;
	
	GameHelperController _controller;
	
	GameHelperCategoryItem _currentCategory;
	
	protected override void OnPostInit()
	{
		ctrlgroup_accumulate = GetDlgItem<UICtrlGroup>("ctrlgroup_accumulate");
		Label_option = GetDlgItem<UILabel>("Label_option");
		list_helpName = GetDlgItem<UIListView>("list_helpName");
		list_helpName.DefaultItemType = "item_helpName";
		// Rows reach this dialog through Parent.Controller, so both lists must have their
		// Controller set before any row is clicked.
		list_helpName.Controller = this;
		list_helpName.SetPrefabType<GameHelperCategoryUI>("item_helpName");
		SlicedSprite_left = GetDlgItem<UISprite>("SlicedSprite_left");
		SlicedSprite_right = GetDlgItem<UISprite>("SlicedSprite_right");
		sprite_background = GetDlgItem<UISprite>("sprite_background");
		sprite_background1 = GetDlgItem<UISprite>("sprite_background1");
		button_return = GetDlgItem<UIImageButton>("ctrlgroup_accumulate/button_return");
		list_reward = GetDlgItem<UIListView>("ctrlgroup_accumulate/list_reward");
		list_reward.DefaultItemType = "item_reward";
		list_reward.Controller = this;
		list_reward.SetPrefabType<GameHelperElementUI>("item_reward");

		_controller = UIControllerManager.GetUIController<GameHelperController>("UIGameHelperController");
		list_helpName.RemoveAll();
		foreach (GameHelperCategory v in _controller.StartRoutine())
		{
			list_helpName.AddItem(new GameHelperCategoryItem(){Category = v});
		}
		// With no categories nothing is selected, and GetCurrentCategory returns null.
		if (list_helpName.Length > 0)
		{
			SetCurrentCategory(list_helpName[0]);
		}
		
		_controller.SetDialog(this);
	}
	
	protected override void OnShowDialog()
	{
		foreach (ListItemProxy item in list_helpName)
		{
			// Categories are compared by reference and the loop stops at the first match. If no
			// row matches, the list does not move.
			if (GetCurrentCategory() == (item.GetItemData() as GameHelperCategoryItem).Category)
			{
				list_helpName.MoveToItem(item.GetItemIndex(), 0f, 0f);
				list_helpName.RestrictPosInClipPanel(true, true, true, false);
				break;
			}
		}
	}
	
	public void SetCurrentCategory(ListItemProxy p)
	{
		// Selecting the category that is already current does nothing, so the element list is
		// neither rebuilt nor scrolled. The new row is refreshed so its checkbox picks up the new
		// current category.
		if (p.GetItemData() is GameHelperCategoryItem && _currentCategory != p.GetItemData())
		{
			_currentCategory = p.GetItemData() as GameHelperCategoryItem;
			p.RefreshItemUI();
			list_reward.RemoveAll();
			// Moves by the negative of the current y, taking a list at y 120 back to 0 before
			// refilling it.
			list_reward.Move(0f, -list_reward.Position.y);
			foreach (GameHelperElement v in _currentCategory.Category.elements)
			{
				list_reward.AddItem(new GameHelperElementItem(){Element = v});
			}
		}
	}
	
	public GameHelperCategory GetCurrentCategory()
	{
		if (_currentCategory == null)
		{
			return null;
		}
		return _currentCategory.Category;
	}
	
	public void Execute(GameHelperElement elem)
	{
		_controller.TryApplyElement(elem);
	}
}
