/*
 * Root of the create-room dialog. It builds the dialog, wires its OK and cancel buttons, and binds
 * itself to the wait-hall controller. The controller decides whether creating is allowed and
 * creates the highlighted room with the typed password.
 */
using UnityEngine;
using ActivityControllers;

public class UICreateRoomRoot : MBRootBase 
{
	MBDlgBase _dlgCreateRoom;
	ListItems.HallRoomPage _controller;

	protected override void OnPostInit()
    {
		_dlgCreateRoom.GetEventHandler("button_ok").onClick += OnCreateRoom;
		// Assignment replaces any earlier cancel handlers, unlike the += used for OK.
		_dlgCreateRoom.GetEventHandler("button_cancel").onClick = delegate(GameObject go) 
		{
			_dlgCreateRoom.Show(false);
		};
		
		BindController();
	}
		
    public void UpdateCreateRoomUI() 	
	{
		// Enables the OK button's Background child sprite according to the controller.
		UIHelper.SetSpriteChildEnabled(_dlgCreateRoom.GetDlgItem("button_ok"), _controller.IsCreateRoomEnabled(), "Background");
	}
	
	void BindController()
	{
		_controller = UIControllerManager.GetUIController<ListItems.HallRoomPage>("UIWaitHallController");
		_controller.SetCreateRoomRoot(this);
	}
	
	protected override void OnPreInit()
    {
		_dlgCreateRoom = CreateDialog<MBDlgBase>("dialog_createroom").GetComponent<MBDlgBase>();
	}	
		
	void OnCreateRoom(UnityEngine.GameObject obj)
	{
		// The room name is always empty; only the password comes from input.
		string name = string.Empty;
		string pwd = _dlgCreateRoom.GetDlgItem<UIInput>("Input_roomPassword").text;
		_controller.CreateHighlightedRoom(name, pwd);
		_dlgCreateRoom.Show(false);
		// After sending, passes false to the controller's IsCreateRoomEnabled.
		_controller.IsCreateRoomEnabled(false);
	}	
}
