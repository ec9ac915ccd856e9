/*
 * Shows the club's level, task counts and award state, recomputing every label from the club
 * controller each time the dialog opens or UpdateUI is called. OnPostInit binds the widgets, hooks
 * the button and caches the controller. The button's handler reads _controller only when clicked,
 * so caching it after the hook is registered still works.
 */
using UnityEngine;
using DanceGame;
using ActivityControllers;

public class UIClubAwardDlg : MBDlgBase
{
	private UIImageButton button_getAward;
	private UILabel Label_associationGotAward;
	private UILabel Label_associationNoAward;
	private UILabel Label_awardLevel;
	private UILabel Label_description;
	private UILabel Label_iGotAward;
	private UILabel Label_nextTaskNumber;
	private UILabel Label_associationLevel;
	private UILabel Label_presnetTaskNumber;
	private UILabel Label_nextTaskTitle;

	private ClubController _controller;

	public UIClubAwardDlg()
	{
	}

	protected override void OnPostInit()
	{
		button_getAward = GetDlgItem<UIImageButton>("Button_getAward");
		Label_associationGotAward = GetDlgItem<UILabel>("Label_associationGotAward");
		Label_associationNoAward = GetDlgItem<UILabel>("Label_associationNoAward");
		Label_awardLevel = GetDlgItem<UILabel>("Label_awardLevel");
		Label_description = GetDlgItem<UILabel>("Label_description");
		Label_iGotAward = GetDlgItem<UILabel>("Label_iGotAward");
		Label_nextTaskNumber = GetDlgItem<UILabel>("Label_nextTaskNumber");
		Label_associationLevel = GetDlgItem<UILabel>("Label_associationLevel");
		Label_presnetTaskNumber = GetDlgItem<UILabel>("Label_presnetTaskNumber");
		Label_nextTaskTitle = GetDlgItem<UILabel>("Label_nextTaskTitle");

		_RegisterEvent();

		_controller = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
	}

	protected override void OnShowDialog()
	{
		this.UpdateUI();
	}

	private void _RegisterEvent()
	{
        UIEventListener.Get(button_getAward.gameObject).onClick += delegate(GameObject go) { _controller.LeaveClub(); };
	}

	public void UpdateUI()
	{
		this._RefreshDisplay();
	}

	private void _RefreshDisplay()
	{
		// The button's Background and Label children are enabled, and the three award labels
		// shown, only while HasPendingApply returns true. The no-award label takes the opposite
		// state, so exactly one of the two association labels is visible.
		UIHelper.SetChildWidgetsEnabled(this.button_getAward.gameObject, this._controller.HasPendingApply(), new string[]
		{
			"Background",
			"Label"
		});

		NGUITools.SetActive(this.Label_iGotAward.gameObject, this._controller.HasPendingApply());
		NGUITools.SetActive(this.Label_awardLevel.gameObject, this._controller.HasPendingApply());
		NGUITools.SetActive(this.Label_associationGotAward.gameObject, this._controller.HasPendingApply());
		NGUITools.SetActive(this.Label_associationNoAward.gameObject, !this._controller.HasPendingApply());

        // A negative next-level task count hides both next-task widgets, although their text is
        // still written below.
        NGUITools.SetActive(this.Label_nextTaskNumber.gameObject, _controller.GetNextLevelTaskCount() >= 0);
        NGUITools.SetActive(this.Label_nextTaskTitle.gameObject, _controller.GetNextLevelTaskCount() >= 0);

		// All counts are written as plain integer text; for example, a current level index of 3
		// shows as 3.
		this.Label_associationLevel.text = _controller.GetCurrentLevelIndex().ToString();
		this.Label_awardLevel.text = _controller.GetPendingApplyCount().ToString();
        Label_nextTaskNumber.text = _controller.GetNextLevelTaskCount().ToString();
		Label_presnetTaskNumber.text = _controller.GetCurrentLevelTaskCount().ToString();
	}
}
