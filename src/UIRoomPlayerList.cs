/*
 * Shows one player's name in a room player list and reports clicks on it. Clicking the detail
 * button passes the entry's PlayerId to the main menu controller as the selected target.
 */
using UnityEngine;
using DanceGame;
using ListItems;
using ActivityControllers;

public class UIRoomPlayerList : UIListItemBase
{
    private UILabel _labelName;

    private void _FindCtrl()
    {
        // _labelName marks that the lookup and click hookup already ran, so they happen once, on
        // the first update.
        if (null == this._labelName)
        {
            Transform btnRoot = transform.Find("Button_detail");
            this._labelName = btnRoot.Find("Label_name").GetComponent<UILabel>();
            UIEventListener.Get(btnRoot.gameObject).onClick = OnClickName;
        }
    }

    private void OnClickName(GameObject go)
    {

        // Entries whose data is not RoomPlayerData do nothing when clicked.
        RoomPlayerData baseData = this.Proxy.GetItemData() as RoomPlayerData;
        if (null != baseData)
        {
            Debug.Log("~~~~~~~~~~~~~~~~~~~~~~SelectedPlayer_OK : " + baseData.PlayerName);
            MainMenuController controller = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
            controller.NotifyInteractiveActionOneSelected(baseData.PlayerId);
        }

    }

    protected override void OnUpdateItem(ListItemData d)
    {
        this._FindCtrl();
        RoomPlayerData baseData = d as RoomPlayerData;
        if (null != baseData)
        {
            this._labelName.text = baseData.PlayerName;
        }
    }

}
