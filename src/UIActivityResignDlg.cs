using UnityEngine;
using Metadata;
using ActivityControllers;

/// <summary>
/// The daily sign-in make-up dialog: how many missed days to sign for, and what that costs
/// against what the player has; the activity controller's resign presenter drives it.
/// </summary>
public class UIActivityResignDlg : MBDlgBase
{
	UILabel _labelDay, _labelCost, _labelHave;
	UISprite _spriteMoney;

	protected override void OnPostInit()
	{
		_labelDay = GetDlgItem<UILabel>("Label_day");
		_labelCost = GetDlgItem<UILabel>("Label_cost");
		_labelHave = GetDlgItem<UILabel>("Label_have");
		_spriteMoney = GetDlgItem<UISprite>("Sprite_money");
		ActivityMainController.ResignDialogPresenter presenter = UIControllerManager.GetUIController<ActivityMainController>("UIActivityMainController").GetResignDialog();
		presenter.SetDialog(this);
		GetEventHandler("Button_ok").onClick = delegate(GameObject go) { presenter.ConfirmResign(); };
		GetEventHandler("Button_add").onClick = delegate(GameObject go) { presenter.IncreaseCount(); };
		GetEventHandler("Button_minus").onClick = delegate(GameObject go) { presenter.DecreaseCount(); };
		GetEventHandler("Button_cancel").onClick = delegate(GameObject go) { Show(false); };
	}

	public void RefreshMoney(MoneyType type, int cost, int have)
	{
		if (_labelCost != null)
		{
			_labelCost.text = cost.ToString();
			// Red while the player has less than the cost.
			_labelCost.color = cost > have ? Color.red : Color.white;
		}
		if (_labelHave != null)
			_labelHave.text = have.ToString();
		if (_spriteMoney != null)
			_spriteMoney.spriteName = type == MoneyType.GameCoin ? "common_sprite_G" : "common_sprite_R";
	}

	public void RefreshDay(int day)
	{
		if (_labelDay != null)
			_labelDay.text = day.ToString();
	}
}
