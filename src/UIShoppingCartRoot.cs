using UnityEngine;
using ListItems;

/// <summary>
/// Root of the shopping cart screen: builds the cart dialog and hands it and its item list to the
/// cart controller, which fills them; the root shows the totals and the player's money. The gift,
/// renew and fast buy dialogs of the screen bind themselves to their controllers.
/// </summary>
public class UIShoppingCartRoot : MBRootBase
{
	MBDlgBase _dlgCart;
	ShopController2 _controller;
	UILabel _labelCost, _labelBoundCost, _labelCoinCost;
	UILabel _labelCash, _labelBoundCash, _labelCoin;

	protected override void OnPreInit()
	{
		_dlgCart = CreateDialog<MBDlgBase>("dialog_shoppingCart").GetComponent<MBDlgBase>();
		CreateDialog<UIGiveDlg>("dialog_give");
		CreateDialog<UIItemRenewDlg>("dialog_renew");
		CreateDialog<UIFastBuyDlg>("dialog_quickBuy");
	}

	protected override void OnPostInit()
	{
		_labelCost = _dlgCart.GetDlgItem<UILabel>("Label_costR");
		_labelBoundCost = _dlgCart.GetDlgItem<UILabel>("Label_costRBinding");
		_labelCoinCost = _dlgCart.GetDlgItem<UILabel>("Label_costG");
		_labelCash = _dlgCart.GetDlgItem<UILabel>("Label_haveR");
		_labelBoundCash = _dlgCart.GetDlgItem<UILabel>("Label_haveRBinding");
		_labelCoin = _dlgCart.GetDlgItem<UILabel>("Label_haveG");

		UIListView list = _dlgCart.GetDlgItem<UIListView>("list_item");
		list.SetPrefabType<UIShoppingCartListItem>("item_shoppingCart");
		list.DefaultItemType = "item_shoppingCart";

		_controller = UIControllerProvider.GetShoppingCart();
		_controller.SetShopDialog(_dlgCart);
		_controller.SetItemListView(list);
		_controller.SetCartRoot(this);

		// Buy checks the money and buys the cart, give sends it as a gift; closing drops a pending
		// purchase callback.
		_dlgCart.GetEventHandler("Button_buy").onClick = delegate(GameObject go) { _controller.StartRoutine(); };
		_dlgCart.GetEventHandler("Button_give").onClick = delegate(GameObject go) { _controller.IsReady(); };
		_dlgCart.GetEventHandler("Button_close").onClick = delegate(GameObject go) { _controller.ShowCart(false); };
	}

	protected override void OnRelease()
	{
		_controller.SetCartRoot(null);
	}

	public void SetMoney(int cash, int boundCash, int coin)
	{
		SetText(_labelCost, cash);
		SetText(_labelBoundCost, boundCash);
		SetText(_labelCoinCost, coin);
	}

	public void SetPlayerMoney(long cash, long boundCash, long coin)
	{
		SetText(_labelCash, cash);
		SetText(_labelBoundCash, boundCash);
		SetText(_labelCoin, coin);
	}

	static void SetText(UILabel label, long value)
	{
		if (label != null)
			label.text = value.ToString();
	}
}
