/*
 * Shows one help category row in the game helper dialog and sends clicks to that dialog, which
 * holds the current category. A row's checkbox is checked only when its category is the dialog's
 * current one, so the selection state lives in the dialog.
 */
using UnityEngine;
using Metadata;
using DanceGame;
using ListItems;

class GameHelperCategoryUI : UIListItemBase
{
	UILabel _labelName;
	UICheckbox _check;

	/// <summary>
	/// Looks up the controls once. Because of the null check on the label, the click listener is
	/// not added again on later updates.
	/// </summary>
	void FindCtrl()
	{
		if (_labelName == null) 
		{
			_labelName = transform.GetComponentNull<UILabel>("Checkbox_helpName/Label_taskName");
			_check = transform.GetComponentNull<UICheckbox>("Checkbox_helpName");
			UIEventListener.Get(_labelName.transform.parent.gameObject).onClick = OnChange;
		}
	}
	
	void OnChange(GameObject go)
	{
		(Parent.Controller as UIGameHelperDlg).SetCurrentCategory(Proxy);
	}
	
	public GameHelperCategoryUI()
	{
		
	}
		
	protected override void OnUpdateItem(ListItemData data)
	{
		FindCtrl();
		GameHelperCategoryItem uiData = data as GameHelperCategoryItem;
		if (uiData != null)
		{
			if ((Parent.Controller as UIGameHelperDlg).GetCurrentCategory() == uiData.Category)
			{
				_check.isChecked = true;
			}
			else
			{
				_check.Reset();
			}
			_labelName.text = uiData.Category.name;
		}
	}
}
