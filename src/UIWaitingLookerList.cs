/*
 * Shows the room's spectators as a list with a count. UIWaitingRoomLookerList registers itself
 * with the shared WaitingRoomController on init. Each time it is shown, it rebuilds its rows from
 * LookerManager, one WaitingRoomItem per spectator role id. Each row is drawn by
 * WaitingRoomLookerListUI, which looks up the role id in ItemRegistry to fill level, name, name
 * colour and VIP badge, and passes clicks to the controller to open the player menu.
 */
using UnityEngine;
using DanceGame;
using Gameplay;
using ListItems;

public class WaitingRoomLookerListUI : UIListItemBase
{
    private UILabel _labelLv;
    private UILabel _labelName;
    private UISprite _spriteVip;

    /// <summary>
    /// Child controls are looked up once and cached, with a null _labelLv marking the first call,
    /// so the click handler is also bound only once; assigning with = replaces any handler already
    /// set on that listener.
    /// </summary>
    void _FindCtrl()
    {
        if (_labelLv == null)
        {
            Transform Button_spectator = transform.Find("Button_spectator");

            _labelLv = Button_spectator.Find("Label_lvNumber").GetComponent<UILabel>();
            _labelName = Button_spectator.Find("Label_name").GetComponent<UILabel>();
            _spriteVip = Button_spectator.Find("Sprite_VIP").GetComponent<UISprite>();

            UIEventListener.Get(Button_spectator.gameObject).onClick = OnClickName;
        }
    }

    void OnClickName(GameObject go)
    {
        // Reads the data bound to this row at click time through its proxy, so the menu opens for
        // the role id the row currently shows.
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
            // A role id with no ItemRegistry entry leaves the row's previous text and sprites in
            // place.
            if (roleinfo != null)
            {
                _labelLv.text = roleinfo.DisplayLevel().ToString();
                _labelName.text = roleinfo.DisplayName();
                _labelName.color = roleinfo.NameColor();
                // The VIP level is appended to a fixed prefix to pick the badge sprite; the badge
                // as a whole is then shown or hidden by whether the VIP system is open.
                _spriteVip.spriteName = "common_vip_sprite_a" + roleinfo.VipLevel();
                NGUITools.SetActive(_spriteVip.gameObject, LocalPlayer.IsVipSystemOpen());
            }
        }
    }
}

public class UIWaitingRoomLookerList : MBDlgBase
{

    private UILabel Label_spectatorNumber;
    private UIListView _list;

    protected override void OnPostInit()
    {
        _list = this.GetDlgItem<UIListView>("list_spectator");
        Label_spectatorNumber = this.GetDlgItem<UILabel>("Label_spectatorNumber");

        WaitingRoomController controller = UIControllerManager.GetUIController<WaitingRoomController>("UIWaitingRoomController");
        // Registers this dialog with the controller so it can call Refresh later; the list is then
        // bound to that same controller.
        controller.SetLookerList(this);

        _list.Controller = controller;
        _list.SetPrefabType<WaitingRoomLookerListUI>("item_spectator");
        _list.DefaultItemType = "item_spectator";
    }
    public void Refresh()
    {
        // Both the count label and the rows come from LookerManager; the list is cleared first so
        // rows are not duplicated across refreshes.
        this.Label_spectatorNumber.text = LookerManager.GetInstance().GetLookers().Count.ToString();

        this._list.RemoveAll();
        foreach (RankPlayer member in LookerManager.GetInstance())
        {
            WaitingRoomItem item = new WaitingRoomItem();
            item.ItemIndex = member.Roleid;

            this._list.AddItem(item);
        }
    }

    protected override void OnShowDialog()
    {
        base.OnShowDialog();
        Refresh();
    }
}
