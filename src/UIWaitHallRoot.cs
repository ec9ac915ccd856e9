using UnityEngine;
using ActivityControllers;
using ListItems;

/// <summary>
/// Root of the wait hall: the room list with its pages, the money labels, the password dialog for
/// locked rooms, and the room search and room info dialogs, all driven by the wait hall controller.
/// </summary>
public class UIWaitHallRoot : MBRootBase
{
	MBDlgBase _dlgHall;
	MBDlgBase _dlgPassword;
	HallRoomPage _controller;
	UIListView _listRoom;
	UILabel _labelPage;
	UILabel _labelCash, _labelBoundCash, _labelCoin;
	UIInput _inputPassword;
	// The room the password dialog asks for; -1 while none.
	int _passwordRoomId = -1;

	protected override void OnPreInit()
	{
		_dlgHall = CreateDialog<MBDlgBase>("dialog_waithall").GetComponent<MBDlgBase>();
		_dlgPassword = CreateDialog<MBDlgBase>("dialog_inputPassword").GetComponent<MBDlgBase>();
		CreateDialog<UIRoomSearchDlg>("dialog_searchRoom");
		CreateDialog<UIRoomInfoDlg>("dialog_roomInfo");
	}

	protected override void OnPostInit()
	{
		_listRoom = _dlgHall.GetDlgItem<UIListView>("list_room");
		_listRoom.SetPrefabType<UIWaitHallRoomItem>("item_room");
		_listRoom.DefaultItemType = "item_room";
		_labelPage = _dlgHall.GetDlgItem<UILabel>("Label_page");
		_labelCash = _dlgHall.GetDlgItem<UILabel>("Label_coin_RGolden_value");
		_labelBoundCash = _dlgHall.GetDlgItem<UILabel>("Label_coin_RBlue_value");
		_labelCoin = _dlgHall.GetDlgItem<UILabel>("Label_coin_G_value");
		_inputPassword = _dlgPassword.GetDlgItem<UIInput>("Input_password");

		_controller = UIControllerProvider.GetWaitHall();
		_dlgHall.GetEventHandler("Button_close").onClick = delegate(GameObject go) { _controller.OpenWaitHallRoom(false); _dlgHall.Show(false); };
		_dlgHall.GetEventHandler("Button_createRoom").onClick = delegate(GameObject go) { _controller.OpenCreateRoomDialog(); };
		_dlgHall.GetEventHandler("Button_quickStart").onClick = delegate(GameObject go) { _controller.QuickJoinRandomRoom(); };
		_dlgHall.GetEventHandler("Button_search").onClick = delegate(GameObject go) { _controller.ToggleRoomSearch(); };
		_dlgHall.GetEventHandler("Button_prePage").onClick = delegate(GameObject go) { _controller.PreviousPage(); };
		_dlgHall.GetEventHandler("Button_nextPage").onClick = delegate(GameObject go) { _controller.NextPage(); };
		_dlgPassword.GetEventHandler("Button_ok").onClick = delegate(GameObject go)
		{
			_controller.EnterRoomWithPassword(_passwordRoomId, _inputPassword != null ? _inputPassword.text : string.Empty);
		};
		_dlgPassword.GetEventHandler("Button_cancel").onClick = delegate(GameObject go) { ClearPasswordRetry(); };
		_controller.SetWaitHallRoot(this);
	}

	protected override void OnRelease()
	{
		_controller.SetWaitHallRoot(null);
	}

	public void UpdateCreateRoomUI()
	{
		UIHelper.SetSpriteChildEnabled(_dlgHall.GetDlgItem("Button_createRoom"), _controller.IsCreateRoomEnabled(), "Background");
	}

	/// <summary>
	/// The page buttons: previous from the second page on, next before the last page; and the
	/// create button as the controller allows it.
	/// </summary>
	public void RefreshButton()
	{
		_dlgHall.ShowItem("Button_prePage", _controller.PageIndex() > 1);
		_dlgHall.ShowItem("Button_nextPage", _controller.PageIndex() < _controller.PageCount());
		UpdateCreateRoomUI();
	}

	public void RefreshMoney(int cash, int boundCash, int coin)
	{
		if (_labelCash != null)
			_labelCash.text = cash.ToString();
		if (_labelBoundCash != null)
			_labelBoundCash.text = boundCash.ToString();
		if (_labelCoin != null)
			_labelCoin.text = coin.ToString();
	}

	public void RefreshRoomList(Gameplay.RoomListService info, int pageCount, int pageIndex)
	{
		_listRoom.RemoveAll();
		foreach (LANRAREL.Rpcdata.RoomBriefInfo brief in info.Rooms())
			_listRoom.AddItem(new WaitHallRoomData { Brief = brief });
		if (_labelPage != null)
			_labelPage.text = pageIndex + "/" + pageCount;
		RefreshButton();
	}

	/// <summary>
	/// Asks the password of a locked room; OK enters it with what was typed.
	/// </summary>
	public void InputPassword(int roomId)
	{
		_passwordRoomId = roomId;
		ResetPassword();
		_dlgPassword.DoModal();
	}

	/// <summary>
	/// A wrong password empties the input, and the dialog stays for another try.
	/// </summary>
	public void ResetPassword()
	{
		if (_inputPassword != null)
			_inputPassword.text = string.Empty;
	}

	/// <summary>
	/// Ends the password try: the room is forgotten and the dialog closes.
	/// </summary>
	public void ClearPasswordRetry()
	{
		_passwordRoomId = -1;
		ResetPassword();
		_dlgPassword.Show(false);
	}
}
