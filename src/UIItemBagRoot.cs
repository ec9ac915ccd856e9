/*
 * Builds the bag's dialogs and handles the renew-or-delete prompt for one item. OnPreInit creates
 * the dialogs and keeps the prompt. OnPostInit then fetches ItemBagController, registers this root
 * with it and wires the prompt's two buttons. ShowAskRenew has to store the item before either
 * button runs, because both act on _itemToRenew.
 */
using UnityEngine;
using ActivityControllers;
using DanceGame;

/// <summary>
/// uiroot and dialog manager
/// </summary>
public class UIItemBagRoot : MBRootBase
{
 	/// <summary>
 	/// The item the prompt is about. It is replaced on each ShowAskRenew call and is not cleared
 	/// afterwards.
 	/// </summary>
 	IvtrItem		_itemToRenew;

	MBDlgBase		_dlgAskRenew;

	ItemBagController			_controller;

	#region create control
	protected override void OnPreInit()
	{
		CreateDialog<UIDlgItemBag>("dialog_bag");
		
		// The prompt is kept as an MBDlgBase so OnPostInit can reach its buttons by name.
		_dlgAskRenew = CreateDialog<MBDlgBase>("dialog_sysMessage1").GetComponent<MBDlgBase>();
		
		CreateDialog<UIDlgItemContextMenu>("dialog_itemOperation");
		
		CreateDialog<UIDlgItemUse>("dialog_useall");

		CreateDialog<UISelectGiftBagDlg>("dialog_choosableBag");
		
		
		CreateDialog<UIItemSelectDlg>("dialog_saleCart");
		
	}
	
	protected override void OnPostInit()
	{
		_controller = UIControllerManager.GetUIController<ItemBagController>("UIItemBagController");
		_controller.SetItemBagRoot(this);
		
		_dlgAskRenew.GetEventHandler("Button_delete").onClick 	= OnDelete;
		_dlgAskRenew.GetEventHandler("Button_renew").onClick 	= OnRenew;
	}
	#endregion
	
	public void			ShowAskRenew(IvtrItem	item)
	{
		_itemToRenew	= item;
		_dlgAskRenew.DoModal();
	}
	
	void OnRenew(GameObject go)
	{
		_controller.OpenRenewMenu(_itemToRenew);
		_dlgAskRenew.Show(false);
	}
	
	void OnDelete(GameObject go)
	{
		_controller.SellInventoryItem(_itemToRenew);
		_dlgAskRenew.Show(false);
	}
}
