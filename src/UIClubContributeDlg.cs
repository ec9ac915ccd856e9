/*
 * Lets the player enter a contribution amount and sends it to the club controller when the
 * contribute button is pressed. The input is kept numeric and its cost is shown as the player
 * types. The contribute field carries the last accepted amount between input events, the click
 * handler and the reset done on each show.
 */
using System;
using UnityEngine;
using DanceGame;
using ActivityControllers;

public class UIClubContributeDlg : MBDlgBase
{
	private int contribute;
	private UIImageButton Button_cancel;
	private UIImageButton Button_contribute;
	private UIInput Input_contribute;
	private UILabel Label_contributeToday;
	private UILabel Label_contributeLimit;
	private UILabel Label_moneyCost;
	private UILabel Label_moneyAll;
	private UISprite Sprite_moneyType;
	private UISprite Sprite_moneyType2;

	private ClubController _controller;

	public UIClubContributeDlg()
	{
	}

	protected override void OnPostInit()
	{
		Button_cancel = GetDlgItem<UIImageButton>("Button_cancel");
		Button_contribute = GetDlgItem<UIImageButton>("Button_contribute");
		Input_contribute = GetDlgItem<UIInput>("Input");
		Label_contributeLimit = GetDlgItem<UILabel>("Label_contributeLimit");
		Label_contributeToday = GetDlgItem<UILabel>("Label_contributeToday");
		Label_moneyCost = GetDlgItem<UILabel>("Label_moneyCost");
		Sprite_moneyType = GetDlgItem<UISprite>("Sprite_moneyType");
		Sprite_moneyType2 = GetDlgItem<UISprite>("Sprite_moneyType");
		Label_moneyAll = GetDlgItem<UILabel>("Label_moneyTotal");

		this._RegisterEvent();

		_controller = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
  	}

	protected override void OnShowDialog()
	{
		this._RefreshDisplay();
	}

	/// <summary>
	/// Returns the input re-parsed as an integer string, or an empty string for empty input. Text
	/// that fails to parse, including values beyond int range, falls back to the last accepted
	/// amount. For example, with contribute at 12, typing 12a yields 12 and the field is rewritten.
	/// </summary>
	private string FilterContributeInput(string text)
	{
		int result = 0;

        if (!string.IsNullOrEmpty(text))
		{
            try
            {
                result = int.Parse(text);
            }
            catch (Exception)
            {
				result = contribute;
			}
            return result.ToString();
		}

		return string.Empty;
	}

	private void _RegisterEvent()
	{
		//input change event
        UIEventListener.Get(Input_contribute.gameObject).onInputChanged = delegate (GameObject go, UIInput input)
		{
            string str = FilterContributeInput(Input_contribute.text);
            if (str != Input_contribute.text)
			{
                Input_contribute.text = str;
			}

            // Negative input such as -5 parses, so contribute becomes -5. Mathf.Max then shows a
            // cost of 0, and the button stays disabled because only amounts above zero enable it.
            contribute = string.IsNullOrEmpty(str) ? 0 : int.Parse(str);
            Label_moneyCost.text = Mathf.Max(0, _controller.GetContributeCost() * contribute).ToString();
            UIHelper.SetChildWidgetsEnabled(Button_contribute.gameObject, contribute > 0, new string[] 
            {
                "Background",
                "Label"
            });
		};

		UIEventListener.Get(Button_contribute.gameObject).onClick = delegate(GameObject go)
		{
            _controller.ContributeGameCoin(contribute);
		};
	}

	private void _RefreshDisplay()
	{
		// Each show resets the amount to zero, so the button starts disabled and the cost label
		// shows 0.
		this.Input_contribute.text = "0";
		this.contribute = 0;

        UIHelper.SetMoneyIcon(_controller.GetContributeCostType(), Sprite_moneyType);
        UIHelper.SetMoneyIcon(_controller.GetContributeCostType(), Sprite_moneyType2);

        // The balance shown is for the same currency that the contribution is charged in.
        Label_moneyAll.text = _controller.GetMoneyAmount(_controller.GetContributeCostType()).ToString();

        Label_moneyCost.text = Mathf.Max(0, _controller.GetContributeCost() * contribute).ToString();
        Label_contributeLimit.text = _controller.GetDailyContributeLimit().ToString();
        Label_contributeToday.text = _controller.GetContributedToday().ToString();

        UIHelper.SetChildWidgetsEnabled(Button_contribute.gameObject, contribute > 0, new string[] 
            {
                "Background",
                "Label"
            });
	}
}
