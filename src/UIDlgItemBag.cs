/*
 * Item bag dialog. On init it registers itself and both list views with the item-bag controller
 * and wires the shop, synthesize, sale and bag-switch buttons; after that it only shows state the
 * controller pushes in. Showing the dialog sends an open-interface request and resets the
 * controller's lists. Hiding it tells the controller to close the bag. Each frame, the current
 * role's model and the baby role's model can be rotated by touch.
 */
using UnityEngine;
using Metadata;
using DanceGame;
using ActivityControllers;
using ListItems;
using Gameplay;

public class UIDlgItemBag : MBDlgBase
{
	ItemBagController _controller;
	UILabel _cash;
	UILabel _bind_cash;
	UILabel _money;

	UILabel _labelBagType;
	UIImageButton _btnBabyBag;
	UIImageButton _btnAdultBag;
	UIImageButton _btnBabyShop;
	UIImageButton _btnAdultShop;
	
	/// <summary>
	/// The dialog and both lists are registered with the controller before any button handler is
	/// attached.
	/// </summary>
	protected override void OnPostInit()
	{
		// 关联Controller
		_controller = UIControllerManager.GetUIController("UIItemBagController") as ItemBagController;
		_controller.SetItemBagDialog(this);
		_controller.InitItemListView(GetDlgItem<UIListView>("list_room"));
		_controller.InitCategoryListView(GetDlgItem<UIListView>("list_category"));
		_cash = GetDlgItem<UILabel>("Label_coin_RGolden_value");
		_bind_cash = GetDlgItem<UILabel>("Label_coin_RBlue_value");
		_money = GetDlgItem<UILabel>("Label_coin_G_value");
		_btnBabyBag = GetDlgItem<UIImageButton>("Button_babybag");
		_btnAdultBag = GetDlgItem<UIImageButton>("Button_adultbag");
		_btnBabyShop = GetDlgItem<UIImageButton>("Button_openBabyShop");
		_btnAdultShop = GetDlgItem<UIImageButton>("Button_openShop");

		// 事件註冊
		GetEventHandler("Button_openShop").onClick = OnOpenShop;
		// Both shop buttons share one handler. Which shop opens depends on the controller's bag
		// type, not on the button that was clicked.
		GetEventHandler("Button_openBabyShop").onClick = OnOpenShop;
		GetEventHandler("Button_synthesize").onClick = delegate(GameObject go)
		{
			UIControllerProvider.GetSynthetic().OpenSyntheticViewer(-1, -1);
		};
		
		GetEventHandler("Button_sale").onClick = delegate(GameObject go)
		{
			if (_controller != null)
			{
				_controller.OpenItemSelect();
			}
		};
		
		UIEventListener.Get(_btnBabyBag.gameObject).onClick = delegate(GameObject go)
		{
			if (_controller != null)
			{
				_controller.OnSwitchToChild();
			}
		};
		UIEventListener.Get(_btnAdultBag.gameObject).onClick = delegate(GameObject go)
		{
			if (_controller != null)
			{
				_controller.OnSwitchToAdult();
			}
		};
	}
	
	/// <summary>
	/// In the adult bag this sets openPhase to 2 and opens the shop for the local player's gender.
	/// Otherwise it sets openPhase to 1 and opens the shop directly. The static openPhase is set
	/// before each open call.
	/// </summary>
	public void OnOpenShop(GameObject go)
	{
		ShopController controller = UIControllerManager.GetUIController<ShopController>("UIShopController");
		if (_controller.IsAdultBag())
		{
			ShopController.openPhase = 2;
			controller.OpenShopForGender(LocalPlayer.GetInstance().RigLink().Gender());
		}
		else
		{
			ShopController.openPhase = 1;
			controller.SetShopOpen(true);
		}
	}
	
	/// <summary>
	/// Writes the three balances as plain decimal text, so 1500 becomes "1500".
	/// </summary>
	public void RefreshMoney(int cash, int bind_cash, int money)
	{
		_cash.text = "" + cash;
		_bind_cash.text = "" + bind_cash ;
		_money.text = "" + money;
	}
	
	void Update()
	{
        // Runs every frame: while a role has a model, touch rotation of it is limited to that screen rect.
        if(_controller != null && _controller.CurrentRole()!= null && _controller.CurrentRole().ModelObject() != null)
        {
            _controller.CurrentRole().HandleTouchRotation(0.2f, 0.1f, 0.4f, 0.8f);
        }
        // The baby role is checked on its own, so when both roles have models, both get the same
        // touch rect.
        if(_controller != null && _controller.BabyRole()!= null && _controller.BabyRole().ModelObject() != null)
        {
            _controller.BabyRole().HandleTouchRotation(0.2f, 0.1f, 0.4f, 0.8f);
        }
	}
	
	protected override void OnHideDialog()
	{
		_controller.CloseItemBag();
	}
	
	protected override void OnShowDialog() 
	{
		RequestSender.SendOpenInterface(11);
		
		_controller.ResetItemLists();
	}
	
	/// <summary>
	/// Shows the button that switches to the other bag and the shop button that matches the current
	/// bag. Exactly one button of each pair is active.
	/// </summary>
	public void ChangeBagType(bool isBabyBag)
	{
		if (isBabyBag)
		{
			NGUITools.SetActive(_btnAdultBag.gameObject, true);
			NGUITools.SetActive(_btnBabyBag.gameObject, false);
			NGUITools.SetActive(_btnBabyShop.gameObject, true);
			NGUITools.SetActive(_btnAdultShop.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(_btnAdultBag.gameObject, false);
			NGUITools.SetActive(_btnBabyBag.gameObject, true);
			NGUITools.SetActive(_btnBabyShop.gameObject, false);
			NGUITools.SetActive(_btnAdultShop.gameObject, true);
		}
	}
}
