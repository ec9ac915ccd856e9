/*
 * Composes and sends a club recruiting message through either the normal or the cross-server horn,
 * chosen by the public Interserver flag. That flag decides the item count shown, the prefilled
 * text and which title label is visible. Set Interserver before the dialog is shown, since
 * OnShowDialog builds the prefilled text from it.
 */
using UnityEngine;
using DanceGame;
using ActivityControllers;

public class UIClubHornRecruitDlg : MBDlgBase
{
	private UIImageButton Button_cancel;
	private UIImageButton Button_send;
	private UIInput Input_content;
	private UILabel Label_hornContent1;
	private UILabel Label_hornLeft;
	private UILabel Label_crossHornTitle;
	private UILabel Label_normalHorntitle;

	private int itemid;

	public bool Interserver;
	private ClubController _controller;

	public UIClubHornRecruitDlg()
	{
	}

	protected override void OnPostInit()
	{
		Button_cancel = GetDlgItem<UIImageButton>("Button_cancel");
		Button_send = GetDlgItem<UIImageButton>("Button_send");
		Input_content = GetDlgItem<UIInput>("Input");
		Label_hornContent1 = GetDlgItem<UILabel>("Label_hornContent1");
		// The remaining-count label lives under the send button, so it is looked up from that
		// button's transform.
		Label_hornLeft = ExtendedGameObject.GetComponentNull<UILabel>(Button_send.transform, "Label_hornLeft");
		Label_crossHornTitle = GetDlgItem<UILabel>("Label_crossHornTitle");
		Label_normalHorntitle = GetDlgItem<UILabel>("Label_normalHorntitle");

		_RegisterEvent();

		_controller = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
	}

	protected override void OnShowDialog()
	{
		Input_content.text = string.Empty;
        Label_hornContent1.text = GetDefaultString();

		this._RefreshDisplay();
	}

	public void OnItemChange()
	{
		// Ignores item changes that arrive before the dialog is ready.
		if (IsReady)
		{
			this._RefreshDisplay();
		}
	}

    private int GetCountLeft()
    {
		return Interserver ? _controller.GetInterserverHornItemCount() : _controller.GetRecruitHornItemCount();
    }

	private string GetDefaultString()
	{
		// The chosen template receives the current club name as its first format argument.
		return string.Format(Interserver ? _controller.GetRecruitHornDraft() : _controller.GetRecruitHornText(), _controller.GetCurrentClubName());
	}

	private void _RefreshDisplay()
    {
		Label_hornLeft.text = GetCountLeft().ToString();
		NGUITools.SetActive(Label_normalHorntitle.gameObject, !Interserver);
		NGUITools.SetActive(Label_crossHornTitle.gameObject, Interserver);

        if (GetCountLeft() <= 0)
		{
			Label_hornLeft.color = Color.red;
		}
		else
		{
			Label_hornLeft.color = Color.white;
		}
	}

	private void _RegisterEvent()
	{
		UIEventListener.Get(Button_send.gameObject).onClick = delegate(GameObject go)
		{
            // Sends the prefilled text and the player's input joined by a single space.
            _controller.SendHornRecruit(Label_hornContent1.text + " " + Input_content.text, Interserver);
		};
	}
}
