using UnityEngine;
using Metadata;
using ListItems;

/// <summary>
/// Root of the shop screen: builds the shop dialog and hands it to the shop controller, which
/// fills its lists, cart and preview. The root wires the dialog's buttons to the controller and
/// shows the gender and the mode (player or baby shop) the controller tells it.
/// </summary>
public class UIShopRoot : MBRootBase
{
	MBDlgBase _dlgShop;
	ShopController _controller;
	UICheckbox _checkboxMale, _checkboxFemale;
	UICheckbox _checkboxPlayer, _checkboxBaby;

	protected override void OnPreInit()
	{
		_dlgShop = CreateDialog<MBDlgBase>("dialog_shop").GetComponent<MBDlgBase>();
	}

	protected override void OnPostInit()
	{
		_checkboxMale = _dlgShop.GetDlgItem<UICheckbox>("Checkbox_male");
		_checkboxFemale = _dlgShop.GetDlgItem<UICheckbox>("Checkbox_female");
		_checkboxPlayer = _dlgShop.GetDlgItem<UICheckbox>("Checkbox_player");
		_checkboxBaby = _dlgShop.GetDlgItem<UICheckbox>("Checkbox_baby");

		_controller = UIControllerProvider.GetShop();
		_controller.BindDialog(_dlgShop);
		_controller.BindShopRoot(this);

		_dlgShop.GetEventHandler("Button_quickStart").onClick = delegate(GameObject go) { _controller.Checkout(); };
		_dlgShop.GetEventHandler("Button_close").onClick = delegate(GameObject go)
		{
			_dlgShop.Show(false);
			_controller.CloseShop();
		};
		_dlgShop.GetEventHandler("Checkbox_male").onClick = delegate(GameObject go) { _controller.SetGender(Gender.Male); };
		_dlgShop.GetEventHandler("Checkbox_female").onClick = delegate(GameObject go) { _controller.SetGender(Gender.Female); };
		_dlgShop.GetEventHandler("Checkbox_player").onClick = delegate(GameObject go) { _controller.SetShopMode(false); };
		_dlgShop.GetEventHandler("Checkbox_baby").onClick = delegate(GameObject go) { _controller.SetShopMode(true); };
	}

	public void SetShopGender(Gender gender)
	{
		SetChecked(_checkboxMale, gender == Gender.Male);
		SetChecked(_checkboxFemale, gender == Gender.Female);
	}

	/// <summary>
	/// Mode 1 is the baby shop, any other the player shop.
	/// </summary>
	public void RefreshUI(int shopMode)
	{
		SetChecked(_checkboxPlayer, shopMode != 1);
		SetChecked(_checkboxBaby, shopMode == 1);
	}

	static void SetChecked(UICheckbox checkbox, bool isChecked)
	{
		if (checkbox != null)
			checkbox.isChecked = isChecked;
	}
}
