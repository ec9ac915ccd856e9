/*
 * Room detail popup showing a room's id, type, mode, player and spectator counts, status, member
 * list and a row of six star sprites. OnPostInit binds widgets and registers itself with the
 * RoomInfoController. That controller also becomes the player list's controller, so rows can reach
 * it. RefreshRoomInfo takes an optional detail reply and an optional room brief, and prefers the
 * detail wherever both could supply a value.
 */
using System;
using DanceGame;
using Gameplay;
using ListItems;
using UnityEngine;

public class UIRoomInfoDlg : MBDlgBase
{
    private UILabel _labelId;
    private UILabel _labelMode;
   
    private UILabel _labelStatusWaiting;
    private UILabel _labelStatusPlaying;
    private UILabel Label_playerNumber;
    private UILabel Label_spectatorNumber;
    private UILabel Label_roomType;
    private UIListView _listPlayer;

    private UISprite[] _spriteHardship = new UISprite[6];

    private RoomInfoController _controller;

    protected override void OnPostInit()
    {
        _listPlayer = GetDlgItem<UIListView>("list_playerlIst");

        _labelId = GetDlgItem<UILabel>("Label_id");
        Label_roomType = GetDlgItem<UILabel>("Label_roomtype");
        _labelMode = GetDlgItem<UILabel>("Label_mode");
        
        _labelStatusWaiting = GetDlgItem<UILabel>("Label_statusWaiting");
        _labelStatusPlaying = GetDlgItem<UILabel>("Label_statusPlaying");

        Label_playerNumber = GetDlgItem<UILabel>("Label_playerNumber");
        Label_spectatorNumber = GetDlgItem<UILabel>("Label_spectatorNumber");

        // Binds Sprite_star1 to Sprite_star6 into indexes 0 to 5.
        for (int i = 1; i <= _spriteHardship.Length; ++i)
        {
            _spriteHardship[i - 1] = GetDlgItem<UISprite>("Sprite_star" + i);
        }
        _listPlayer.SetPrefabType<UIRoomRoleListItem>("item_name");
        _listPlayer.DefaultItemType = "item_name";
        GetEventHandler("Button_enter").onClick = OnClickEnter;
        _controller = UIControllerProvider.GetCreateRoomInfo();
        _controller.BindRoomInfoDlg(this);
        // Rows read Parent.Controller to open the player menu, so this must point at the room
        // controller.
        _listPlayer.Controller = _controller;
    }
    private void OnClickEnter(GameObject go)
    {
        // Calls Name on the controller, then hides this dialog.
        _controller.Name();
        Show(false);
    }
    public void RefreshRoomInfo(LANRAREL.GetRoomBriefInfo_Re detail, Gameplay.RoomTarget roomBrief)
    {
        _labelId.text = roomBrief != null ? string.Empty + roomBrief.LogicId : string.Empty;

        Metadata.RoomString roomString = Metadata.Config.Item<Metadata.RoomString>();
        if (roomBrief != null)
        {
            // room_type indexes straight into room_type_string.
            Label_roomType.text = roomString.room_type_string[roomBrief.room_type];
        }
        else
        {
            Label_roomType.text = string.Empty;
        }

        if (detail != null)
        {
            // Roles with room_role_type 1 count as spectators and all others as players.
            Label_playerNumber.text = detail.roles.Count(p => p.room_role_type != 1).ToString();
            Label_spectatorNumber.text = detail.roles.Count(p => p.room_role_type == 1).ToString();
            _labelMode.text = ModeVisualCatalog.Instance().GetName((Metadata.GameMode)detail.mode);
        }
        else if (roomBrief != null)
        {
            // Without a detail reply the counts are the brief's blue plus red sums; with neither
            // source these labels keep their previous text.
            Label_playerNumber.text = (roomBrief.blue_player_num + roomBrief.red_player_num).ToString();
            Label_spectatorNumber.text = (roomBrief.blue_spectator_num + roomBrief.red_spectator_num).ToString();
            _labelMode.text = ModeVisualCatalog.Instance().GetName((Metadata.GameMode)roomBrief.game_mode);
        }


        // The waiting label shows only for a detail reply whose status is not 2; a missing detail
        // shows the playing label.
        if (detail != null && detail.status != 2)
        {
            _labelStatusPlaying.gameObject.SetActiveDeeply(false);
            _labelStatusWaiting.gameObject.SetActiveDeeply(true);
        }
        else
        {
            _labelStatusPlaying.gameObject.SetActiveDeeply(true);
            _labelStatusWaiting.gameObject.SetActiveDeeply(false);
        }

        // Stays 0 unless a matching detail is read, so every star gets the second sprite name.
        int num = 0;
        // The list is cleared even when no members are added below.
        _listPlayer.RemoveAll();
        // Members are listed only when the detail belongs to the brief's room, or when there is no
        // brief; players come first, then spectators.
        if (detail != null && (roomBrief == null || detail.roomid == roomBrief.RoomId))
        {
            foreach (var p in detail.roles.Filter(p => p.room_role_type != 1))
            {
                _listPlayer.AddItem(new PlayerMenuArgs() { BriefInfo = p });
            }
            foreach (var p in detail.roles.Filter(p => p.room_role_type == 1))
            {
                _listPlayer.AddItem(new PlayerMenuArgs() { BriefInfo = p });
            }

			// musicex is read as a long that is skipped, then an int that sets how many stars get
			// the first sprite; any read failure falls back to 1.
			LANRAREL.Common.OctetsStream os = new LANRAREL.Common.OctetsStream(detail.musicex);
			try
			{
				os.unmarshal_long();
				num = os.unmarshal_int();
			}
			catch
			{
				num = 1;
			}
		}
        // With num 3, indexes 0 to 2 get a100 and 3 to 5 get a99; any num above 6 gives all six
        // a100.
        for (int i = 0; i < _spriteHardship.Length; ++i)
        {
            if (i < num)
            {
                _spriteHardship[i].spriteName = "common_sprite_a100";
            }
            else
            {
                _spriteHardship[i].spriteName = "common_sprite_a99";
            }
        }
    }
}
