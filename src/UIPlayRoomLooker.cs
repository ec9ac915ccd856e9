/*
 * List item that shows a player's name in that player's name color. OnUpdateItem looks the player
 * up in ItemRegistry by the item's ItemIndex, and the label is found lazily on first use.
 */
using UnityEngine;
using M = ActivityControllers.UIHelper;

public class UIPlayRoomLooker : UIListItemBase
{
    UILabel Label;

    public UIPlayRoomLooker()
    {
    }

    private void _FindCtrl()
    {
        if (Label == null)
            Label = transform.Find("Label").GetComponent<UILabel>();
    }

    protected override void OnUpdateItem(DanceGame.ListItemData data)
    {
        _FindCtrl();
        ListItems.WaitingRoomItem d = data as ListItems.WaitingRoomItem;
        // Data of another type, or an id with no player, leaves the label with its previous text
        // and color.
        if (d != null)
        {
            Gameplay.Player player = (Gameplay.ItemRegistry.GetInstance().FindById(d.ItemIndex));
            if (player != null)
            {
                Label.text = player.DisplayName();
                Label.color = player.NameColor();
            }
        }
    }
}
