/*
 * Item context menu. The dialog registers with the context-menu controller, which fills it with
 * ContextMenuEntry rows and sets the item name and color. Each row's button sends its entry back
 * to that controller's OnMenuEntryClicked. Tapping the modal backdrop closes the dialog.
 */
using UnityEngine;
using Metadata;
using DanceGame;
using ActivityControllers;

class UIItemContextMenuItem : UIListItemBase
{
	private UILabel _labelName;

	/// <summary>
	/// Binds the label and the click handler once per row object, so repeated updates do not stack
	/// listeners.
	/// </summary>
	void _FindCtrl()
	{
		if (_labelName == null)
		{
			_labelName = transform.Find("Button/Label").GetComponent<UILabel>();
			UIEventListener.Get(transform.Find("Button").gameObject).onClick = OnClickMenu;
		}
	}
	
	void OnClickMenu(GameObject go)
	{
		// The entry is read at click time; a row whose data is not a ContextMenuEntry ignores the
		// click.
		ItemContextMenuController.ContextMenuEntry data = Proxy.GetItemData() as ItemContextMenuController.ContextMenuEntry;
		if ( data != null)
		{
			ItemContextMenuController controller = UIControllerManager.GetUIController<ItemContextMenuController>("UIItemBagContextMenuController");
			controller.OnMenuEntryClicked(data);
		}
	}
	
	protected override void OnUpdateItem(ListItemData d)
	{
		_FindCtrl();
		
		ItemContextMenuController.ContextMenuEntry data = d as ItemContextMenuController.ContextMenuEntry;	
		if (data != null)
		{	
			_labelName.text = data.Text;
		}
	}
}

public class UIDlgItemContextMenu : MBDlgBase
{
	private UILabel _labelName;
	private UIListView _list;
	
	protected override void OnPostInit()
	{
		_list = GetDlgItem<UIListView>("list_button");
		_list.SetPrefabType<UIItemContextMenuItem>("item_button");
		_list.DefaultItemType = "item_button";
		_labelName = GetDlgItem<UILabel>("Label_itemName");

		ItemContextMenuController controller = UIControllerManager.GetUIController<ItemContextMenuController>("UIItemBagContextMenuController");
		controller.SetContextMenu(this);

		ClickModalPanelToClose = true;
	}

	/// <summary>
	/// Rebuilds the list from scratch in array order. An empty array leaves the menu empty.
	/// </summary>
	public void RefreshMenu(ItemContextMenuController.ContextMenuEntry[] items)
	{
		_list.RemoveAll();
		for (int i = 0; i < items.Length; i++)
		{
			_list.AddItem(items[i]);
		}
	}
	
	public void SetItemName(string name, Color color)
	{
		_labelName.text = name;
		_labelName.color = color;
	}
}
