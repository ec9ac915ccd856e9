/*
 * Row in the room info member list showing a role's name, level and gender sprite. Clicking it
 * asks the RoomInfoController that owns the list to open the player menu for the row's
 * PlayerMenuArgs.
 */
using DanceGame;
using ListItems;
using UnityEngine;

public class UIRoomRoleListItem : UIListItemBase
{
    private UILabel _labelName;
    private UILabel _labelLv;
    private UISprite _spriteSex;
   
    private void _FindCtrl()
    {
        // The null check on _labelName makes the lookups and click wiring run once.
        if (_labelName == null)
        {
            _labelName = transform.Find("Button_name/Label_name").GetComponent<UILabel>();
            _labelLv = transform.Find("Button_name/Label_level").GetComponent<UILabel>();
            _spriteSex = transform.Find("Button_name/Sprite_playerSex").GetComponent<UISprite>();
            UIEventListener.Get(transform.Find("Button_name").gameObject).onClick = OnClickRole;
        }
    }
    private void OnClickRole(GameObject go)
    {
        // Does nothing if the row has no proxy.
        if (Proxy != null)
        {
            RoomInfoController controller = Parent.Controller as RoomInfoController;
            controller.OpenPlayerMenu(Proxy.GetItemData() as PlayerMenuArgs);
        }
    }
    protected override void OnUpdateItem(ListItemData d)
    {
        _FindCtrl();
        PlayerMenuArgs proxy = d as PlayerMenuArgs;
        if (proxy != null)
        {
            _labelName.text = proxy.BriefInfo.name.getString();
            _labelLv.text = ("Lv" + proxy.BriefInfo.level);
            // Gender 0 takes the first sprite name and any other value takes the second.
            _spriteSex.spriteName = proxy.BriefInfo.gender == 0 ? "common_waitHall_sprite_a82" : "common_waitHall_sprite_a81";

        }
    }
}
