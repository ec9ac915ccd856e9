/*
 * Builds the waiting room's player list. Members who share a TeamNum sit next to each other, Tag 3
 * members go to the top, and an optional spectator button is kept as the last row.
 * UIWaitingRoomPlayerList registers with WaitingRoomController and offers single-row updates as
 * well as a full rebuild from NoteRegistry. Player rows are drawn by WaitingRoomPlayerListUI from
 * ItemRegistry and NoteRegistry data. The spectator row shows the LookerManager count and opens
 * the looker dialog through the controller.
 */
using UnityEngine;
using System;
using System.Linq;
using Metadata;
using DanceGame;
using Gameplay;
using ListItems;

public class WaitingRoomPlayerListUI : UIListItemBase
{
    private UILabel _labelLv;
    private UILabel _labelName;
    private UISprite _spritePlayerType;
    private UISprite _spriteReady;
    private UISprite _spriteVip;

    /// <summary>
    /// Caches child controls and binds the click handler on the first call only, using a null
    /// _labelLv as the test.
    /// </summary>
    void _FindCtrl()
    {
        if (_labelLv == null)
        {
            Transform Button_name = transform.Find("Button_name");

            _labelLv = Button_name.Find("Label_lvNumber").GetComponent<UILabel>();
            _labelName = Button_name.Find("Label_name").GetComponent<UILabel>();
            _spritePlayerType = Button_name.Find("Sprite_playerType").GetComponent<UISprite>();
            _spriteReady = Button_name.Find("Sprite_ready").GetComponent<UISprite>();
            _spriteVip = Button_name.Find("Sprite_VIP").GetComponent<UISprite>();

            UIEventListener.Get(Button_name.gameObject).onClick = OnClickName;
        }
    }

    void OnClickName(GameObject go)
    {
        var roleidItem = Proxy.GetItemData();
        WaitingRoomItem item = roleidItem as WaitingRoomItem;
        if (item != null)
        {
            WaitingRoomController controller = UIControllerManager.GetUIController<WaitingRoomController>("UIWaitingRoomController");
            controller.OpenPlayerMenu(item.ItemIndex);
            
        }
    }

    protected override void OnUpdateItem(ListItemData data)
    {
        _FindCtrl();

        var roleidItem = data as WaitingRoomItem;
        if (roleidItem != null)
        {
            Player roleinfo = ItemRegistry.GetInstance().FindById(roleidItem.ItemIndex);
            RankPlayer roommember = NoteRegistry.GetInstance().GetRoomMember(roleidItem.ItemIndex);
            // Both lookups must succeed; otherwise the row keeps whatever it showed before.
            if (roleinfo != null && roommember != null)
            {
                _labelLv.text = roleinfo.DisplayLevel().ToString();
                _labelName.text = roleinfo.DisplayName();
                _labelName.color = roleinfo.NameColor();
                // A PlayerState of 2 shows the ready sprite; any other value hides it.
                if (roommember.PlayerState == 2)
                {
                    ExtendedGameObject.SetActiveDeeply(_spriteReady.gameObject, true);
                }
                else
                {
                    ExtendedGameObject.SetActiveDeeply(_spriteReady.gameObject, false);
                }
                _spriteVip.spriteName = "common_vip_sprite_a" + roleinfo.VipLevel();

                string spritename = string.Empty;
                // Tag 3 and TeamNum 2 are combined into four cases, each with its own type sprite:
                // Tag 3 with team 2, other Tag 3, other team 2, and everything else.
                if (roommember.Tag == 3)
                {
                    if (roommember.TeamNum == 2)
                    {
                        spritename = "common_playRoom_sprite_a120";
                    }
                    else
                    {
                        spritename = "common_playRoom_sprite_a108";
                    }
                }
                else if(roommember.TeamNum == 2)
                {
                    spritename = "common_sprite_a166";
                }
                else
                {
                    spritename = "common_sprite_a167";
                }
                _spritePlayerType.spriteName = spritename;
                
                // The chosen sprite is visible only in lovers mode or for Tag 3 members; otherwise
                // its name is set but the sprite stays hidden.
                if(GameModeRules.GetInstance().IsLovers() || roommember.Tag == 3)
                {
                    ExtendedGameObject.SetActiveDeeply(_spritePlayerType.gameObject, true);
                }
                else
                {
                    ExtendedGameObject.SetActiveDeeply(_spritePlayerType.gameObject, false);
                }

                NGUITools.SetActive(_spriteVip.gameObject, LocalPlayer.IsVipSystemOpen());
                
            }
        }
    }
}

public class WaitingRoomLookerButtonUI : UIListItemBase
{
    private UIImageButton Button_spectator;
    private UILabel Label_spectatorNumber;


    void _FindCtrl()
    {
        if (Button_spectator == null)
        {
            Transform _Button_spectator = transform.Find("Button_spectator");

            Button_spectator = _Button_spectator.GetComponent<UIImageButton>();
            Label_spectatorNumber = _Button_spectator.Find("Label_spectatorNumber").GetComponent<UILabel>();

            UIEventListener.Get(_Button_spectator.gameObject).onClick = OnClick;
        }
    }

    void OnClick(GameObject go)
    {
        WaitingRoomController controller = UIControllerManager.GetUIController<WaitingRoomController>("UIWaitingRoomController");
        controller.ShowLookerModal();
    }

    protected override void OnUpdateItem(ListItemData data)
    {
        _FindCtrl();
        // The count is recomputed by enumerating LookerManager on every row update, so refreshing
        // this row's UI is enough to update it.
        Label_spectatorNumber.text = ExtendedEnumerable.Count<RankPlayer>(LookerManager.GetInstance()).ToString();
    }
}

public class UIWaitingRoomPlayerList : MBDlgBase
{
    WaitingRoomController _controller;
    private UIListView _list;

    protected override void OnPostInit()
    {
        _list = this.GetDlgItem<UIListView>("list_playerlIst");
        _controller = UIControllerManager.GetUIController<WaitingRoomController>("UIWaitingRoomController");
        _controller.SetPlayerList(this);

        _list.Controller = _controller;
        _list.SetPrefabType<WaitingRoomPlayerListUI>("item_name");
        // Two prefab types share this list: player rows by default, and the spectator button,
        // which is added by name.
        _list.SetPrefabType<WaitingRoomLookerButtonUI>("item_spectatorButton");
        _list.DefaultItemType = "item_name";
    }

    public void RefreshList()
    {
        // First pass: each Tag 3 member is inserted at index 0 by AddPlayer.
        this._list.RemoveAll();
        foreach (RankPlayer member in NoteRegistry.GetInstance())
        {
            if (member.Tag == 3)
            {
                AddPlayer(member.Roleid);
            }
        }

        bool found = false;
        // Second pass covers every member, including Tag 3 ones. A member is inserted right after
        // the first row with the same TeamNum, or appended when no row matches. If the member
        // already has a row, the private AddPlayer moves that row instead of adding a duplicate.
        foreach (RankPlayer member in NoteRegistry.GetInstance())
        {
            found = false;
            for (int ui = 0; ui < _list.Length; ui++)
            {
                if (NoteRegistry.GetInstance().GetRoomMember(((_list[ui].GetItemData() as WaitingRoomItem)).ItemIndex).TeamNum == member.TeamNum)
                {
                    AddPlayer(member.Roleid, ui + 1);
                    found = true; break;
                }
            }
            if (!found)
            {
                AddPlayer(member.Roleid);
            }
        }

        // The spectator button is added after all players, and AddPlayer and RefreshLooker rely on
        // it being the last row.
        if (LookerManager.GetInstance().GetLookers().Count != 0)
        {
            _list.AddItem(new ListItemData(), "item_spectatorButton");
        }
    }

    /// <summary>
    /// Removes the row for roleid and re-adds it through AddPlayer(long), so it lands in its team
    /// group again; returns false when no row has this id.
    /// </summary>
    public bool RefreshListItem(long roleid)
    {
        for (int i = 0; i < _list.Length; i++)
        {
            WaitingRoomItem item = _list[i].GetItemData() as WaitingRoomItem;
            if (item != null)
            {
                if (item.ItemIndex == roleid)
                {
                    _list.RemoveAtOnce(i);
                    AddPlayer(roleid);
                    return true;
                }
            }
        }
        return false;
    }

    public void AddPlayer(long roleid)
    {
        if (_list == null)
        {
            return;
        }

        RankPlayer addMember = NoteRegistry.GetInstance().GetRoomMember(roleid);

        if (addMember != null)
        {
            // Tag 3 members go to the top.
            if (addMember.Tag == 3)
            {
                AddPlayer(roleid, 0);
            }
            else
            {
                // found marks that a teammate row was hit; bcontain marks that a non-player row,
                // the spectator button, was seen.
                bool found = false, bcontain = false;
                for (int i = 0; i < _list.Length; i++)
                {
                    WaitingRoomItem item = _list[i].GetItemData() as WaitingRoomItem;
                    if (item == null)
                    {
                        bcontain = true;
                        continue;
                    }

                    RankPlayer member = NoteRegistry.GetInstance().GetRoomMember(item.ItemIndex);
                    if (member == null)
                    {
                        // Rows whose member is no longer in NoteRegistry are dropped as they are
                        // met; i-- keeps the scan on the row that shifted into this index.
                        _list.RemoveAtOnce(i);
                        i--;
                        continue;
                    }
                    if (member.TeamNum == addMember.TeamNum)
                    {
                        // Inserts directly after the first teammate, so a newcomer comes before
                        // any teammates already listed after that row.
                        AddPlayer(addMember.Roleid, i + 1);
                        found = true;
                        break;
                    }
                }
                // With no teammate, the member is appended at the end, or one slot earlier when
                // the spectator button was seen so the button stays last. Example: for rows [A
                // team 1, B team 2, button], adding C of team 3 inserts at 3-1=2, before the
                // button.
                if (!found)
                    AddPlayer(addMember.Roleid, bcontain ? _list.Length - 1 : _list.Length);
            }
        }
    }

    private void AddPlayer(long roleid, int pos)
    {
        // If a row for roleid exists, RefreshListItem removes it and calls AddPlayer(long), which
        // comes back here, finds no row and inserts at its own position. The outer call then skips
        // its insert, so pos is ignored for an existing row.
        if (!RefreshListItem(roleid))
        {
            _list.InsertItem(new WaitingRoomItem() { ItemIndex = roleid }, pos);
        }
    }
    
    public void DelPlayer(long roleid)
    {
        for (int i = 0; i < _list.Length; i++)
        {
            WaitingRoomItem item = _list[i].GetItemData() as WaitingRoomItem;
            if (item != null)
            {
                if (item.ItemIndex == roleid)
                {
                    _list.RemoveAtOnce(i);
                    // i-- after a removal makes the next row, now shifted into i, get checked too,
                    // so every row with this id is removed.
                    i--; continue;
                }
            }
        }
    }

    public void RefreshLooker()
    {
        // Only the last row is checked for the spectator button, since the button is kept at the
        // end.
        ListItemProxy ui = _list.Length == 0 ? null : _list[_list.Length - 1];

        if (LookerManager.GetInstance().GetLookers().Count == 0)
        {
            // With no spectators the button row is removed; with spectators, an existing button
            // refreshes its count, or a new button is appended.
            if (ui != null && ui.GetPrefabName() == "item_spectatorButton")
                _list.RemoveAtOnce(_list.Length - 1);
        }
        else
        {
            if (ui != null && ui.GetPrefabName() == "item_spectatorButton")
                ui.RefreshItemUI();
            else
                _list.AddItem(new ListItemData(), "item_spectatorButton");
        }
    }
}
