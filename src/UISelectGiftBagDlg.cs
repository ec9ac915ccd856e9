/*
 * Shows a gift picker dialog. It lists GiftEntry items from GiftBagController, tracks the chosen
 * one in IndexOfGift and sends it to UseGift from the award button. Rows set IndexOfGift when
 * clicked, and the setter redraws the affected rows and updates the description. Arrow sprites
 * appear when the list extends past either edge of its clip area. UIHintRoot, also declared here,
 * only creates the tips dialog.
 */
using UnityEngine;

using System.Collections;

public class UISelectGiftBagDlg : MBDlgBase
{
	UIListView	list;
	
	UILabel		labelDesc;
	
	ActivityControllers.GiftBagController		controller;
	
	/// <summary>
	/// Stays -1 until the list first holds a gift.
	/// </summary>
	int		_indexOfGift		= -1;
	
	//effect
	private GameObject arrowLeft;
	private GameObject arrowRight;
	
	
	protected override void OnPostInit()
	{
		arrowLeft	= GetDlgItem("Sprite_arrow2");
		arrowRight	= GetDlgItem("Sprite_arrow1");
		
		labelDesc			= GetDlgItem<UILabel>("Label_description");
		
		list				= GetDlgItem<UIListView>("list_choosableBag");
		list.Controller		= this;
		list.SetPrefabType<UISelectGiftListItem>("item_choosableItem");
		list.DefaultItemType	= "item_choosableItem";
		list.onMove				= (UIListView sender, float x, float y, object param)=>
		{
			_RefreshArrow();
		};
		
		GetEventHandler("Button_getAward").onClick	= (GameObject go)=>
		{
			controller.UseGift(IndexOfGift);
		};
		
		controller		= UIControllerManager.GetUIController<ActivityControllers.GiftBagController>("UIGiftbagController");
		controller.SetGiftBagDialog(this);
	}
	
	protected override void OnShowDialog()
	{
		_ReloadList();
		
		StartCoroutine(_CoRefreshArrow());
	}
	
	System.Collections.IEnumerator	_CoRefreshArrow()
	{
		// frame-- >= 0 passes at 1 and at 0, so the loop yields two frames before the arrows are
		// checked.
		int frame	= 1;
		while (frame -- >= 0)
		{
			yield return null;
		}
		
		_RefreshArrow();
	}
	
	void _RefreshArrow()
	{
		// The left arrow shows when the list sits left of zero. Each arrow is toggled only when
		// its shown state differs from the wanted one.
		if ((list.Position.x < 0f) != arrowLeft.activeInHierarchy)
		{
			NGUITools.SetActive(arrowLeft, list.Position.x < 0f);
		}
		
		// The right arrow shows when the list's right edge passes the clip rect's z.
		if ((list.Position.x + list.Size.x  > list.GetClipRect().z) != arrowRight.activeInHierarchy)
		{
			NGUITools.SetActive(arrowRight, (list.Position.x + list.Size.x > list.GetClipRect().z));
		}
	}
	
	void _ReloadList()
	{
		list.RemoveAll();
		foreach (ActivityControllers.GiftBagController.GiftEntry gift in controller.gifts)
		{
			list.AddItem(gift);
		}
		if (controller.gifts.Count > 0)
		{
			// The first gift starts chosen. With no gifts the previous index stays.
			IndexOfGift	= controller.gifts[0].GiftIndex;
		}
	}

	public int IndexOfGift
	{
		get { return _indexOfGift; }
		set
		{
			// The old index is kept so the previously chosen row can redraw its checkbox along
			// with the new one.
			int		wantChange		= _indexOfGift;
			_indexOfGift			= value;
			foreach (DanceGame.ListItemProxy item in list)
			{
				ActivityControllers.GiftBagController.GiftEntry	gift	= item.GetItemData() as ActivityControllers.GiftBagController.GiftEntry;
				if (null != gift && gift.GiftIndex == wantChange || gift.GiftIndex == value)
				{
					item.RefreshItemUI();
				}
			}
			// The description always follows the chosen index, even when no row matched.
			labelDesc.text			= controller.GetGiftDescription(_indexOfGift);
		}
	}
}

public class UIHintRoot : MBRootBase
{
	
	protected override void OnPreInit()
	{
		CreateDialog<UIItemHintDlg>("dialog_tips");
	}
}
