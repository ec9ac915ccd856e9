using UnityEngine;
using DanceGame;
using ListItems;
using LANRAREL.Rpcdata;

/// <summary>
/// One room of the wait hall's list, as the server's room list gives it.
/// </summary>
public class WaitHallRoomData : ListItemData
{
	public RoomBriefInfo Brief;
}

/// <summary>
/// One row of the wait hall's room list: number, mode, head count and a lock for a room with a
/// password. A tap joins the room, asking the password first where it has one.
/// </summary>
public class UIWaitHallRoomItem : UIListItemBase
{
	UILabel _labelId, _labelMode, _labelPlayers;
	GameObject _goLock;
	bool _firstUpdate = true;

	void OnClickItem(GameObject go)
	{
		WaitHallRoomData data = Proxy != null ? Proxy.GetItemData() as WaitHallRoomData : null;
		if (data == null)
			return;
		HallRoomPage controller = UIControllerProvider.GetWaitHall();
		if (data.Brief.needpassword != 0)
			controller.InputRoomPassword(data.Brief.id);
		else
			controller.JoinRoom(new Gameplay.RoomTarget { RoomId = data.Brief.id, LogicId = data.Brief.logic_id });
	}

	protected override void OnUpdateItem(ListItemData d)
	{
		if (_firstUpdate)
		{
			_labelId = transform.GetChildComponent<UILabel>("Label_id");
			_labelMode = transform.GetChildComponent<UILabel>("Label_mode");
			_labelPlayers = transform.GetChildComponent<UILabel>("Label_playerNumber");
			Transform t = transform.Find("Sprite_lock");
			_goLock = t != null ? t.gameObject : null;
			UIEventListener.Get(gameObject).onClick = OnClickItem;
			_firstUpdate = false;
		}
		WaitHallRoomData data = d as WaitHallRoomData;
		if (data == null)
			return;
		RoomBriefInfo brief = data.Brief;
		if (_labelId != null)
			_labelId.text = brief.logic_id.ToString();
		if (_labelMode != null)
			_labelMode.text = ModeVisualCatalog.Instance().GetName((Metadata.GameMode)brief.mode);
		if (_labelPlayers != null)
			_labelPlayers.text = (brief.malenumber + brief.femalenumber) + "/" + brief.playerlimit;
		if (_goLock != null)
			NGUITools.SetActive(_goLock, brief.needpassword != 0);
	}
}
