/*
 * Shows a gift dialog with message and recipient inputs, bound on init to the shared
 * GiveController; Select Friend starts the controller's routine, and SetFriendName and SetText let
 * outside code fill the inputs.
 */
using UnityEngine;
using LANRAREL;
using ListItems;

public class UIGiveDlg : MBDlgBase
{
    GiveController _controller;

    UIInput _inputContent;
    UIInput _inputName;

    protected override void OnPostInit()
	{
        _inputContent = GetDlgItem<UIInput>("Input_message");
        _inputName = GetDlgItem<UIInput>("Input_sendTo");

        GetEventHandler("Button_send").onClick = OnConfirm;
	
		GetEventHandler("Button_selectFriend").onClick = go => { _controller.StartRoutine(); };

		_controller = UIControllerManager.GetUIController<GiveController>("UIGiveController");
		_controller.Bind(this);
	}

    public void SetFriendName(string name)
    {
        _inputName.text = name;
    }

    public void SetText(string text)
    {
        _inputContent.text = text;
    }

    /// <summary>
    /// An empty recipient name stops the send; otherwise the message and name go to the controller
    /// before ConfirmSend.
    /// </summary>
    void OnConfirm(GameObject g)
    {
        if (_inputName.text.IsNullOrEmpty())
        {
            return;
        }

        _controller.SetTitle(_inputContent.text);


        _controller.SetFriendName(_inputName.text);
        _controller.ConfirmSend();
    }
}
