/*
 * Zone row with a checkbox that shows the server name. The box is checked when the proxy is
 * highlighted and reset otherwise. A click on the row or the checkbox reports the zone to
 * MBDialogServerSelList through OnSelectedZone, then highlights and redraws this row. Controls and
 * listeners are set up on the first update.
 */
using DanceGame;
using ListItems;
using UnityEngine;

public class ZoneItemUI : UIListItemBase
{
    private UICheckbox check;
    private UILabel _name;

    void _FindCtrl()
    {
        if (check == null)
        {
            check = transform.Find("Checkbox_zone").GetComponent<UICheckbox>();
            _name = transform.Find("Checkbox_zone/Label_zoneName").GetComponent<UILabel>();

            // The null check on check makes these += subscriptions happen once, not on every
            // update.
            UIEventListener.Get(check.gameObject).onClick += OnClickCheck;
            UIEventListener.Get(gameObject).onClick += OnClickCheck;
        }
    }

    private void OnClickCheck(GameObject go)
    {
        (Parent.Controller as MBDialogServerSelList).OnSelectedZone(Proxy);
        // The row highlights itself after the dialog is told of the selection, then redraws so the
        // checkbox shows it.
        Proxy.SetHighlighted(true);
        if (Proxy != null)
        {
            Proxy.RefreshItemUI();
        }
    }

    protected override void OnUpdateItem(ListItemData d)
    {
        _FindCtrl();
        ServerData data = d as ServerData;
        if (data != null)
        {
            _name.text = data.Address.serverName;
            if (Proxy != null && Proxy.IsHighlighted() == true)
                check.isChecked = true;
            else
                check.Reset();
        }

    }
}
