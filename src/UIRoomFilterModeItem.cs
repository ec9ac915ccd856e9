/*
 * Checkbox row in the room search filter for one game mode from MusicModeData. Clicking stores
 * that mode as the dialog's FilterGameMode. Each update shows the mode name and checks the row
 * only when the filter equals its mode. This pairs it with UIRoomFilterAll, which sets the filter
 * to 0.
 */
using DanceGame;
using ListItems;
using UnityEngine;

public class UIRoomFilterModeItem : UIListItemBase
{
    private UILabel _name;
    private UICheckbox _check;

    private void OnClickMode(GameObject go)
    {
        // Reads the data through Proxy at click time, not the value passed to OnUpdateItem.
        MusicModeData proxy = Proxy.GetItemData() as MusicModeData;
        UIRoomSearchDlg dlg = Parent.Controller as UIRoomSearchDlg;
        dlg.FilterGameMode = (int)proxy.Mode;
    }
    private void _FindCtrl()
    {
        // The null check on _name makes the lookups and click wiring run once.
        if (_name == null)
        {
            _name = transform.Find("Checkbox/Label").GetComponent<UILabel>();
            _check = transform.Find("Checkbox").GetComponent<UICheckbox>();
            UIEventListener.Get(transform.Find("Checkbox").gameObject).onClick = OnClickMode;
        }
    }
    protected override void OnUpdateItem(ListItemData d)
    {
        MusicModeData proxy = d as MusicModeData;
        _FindCtrl();
        if (proxy != null)
        {
            _name.text = proxy.ModeName;
            // Without a proxy the name is shown, but the check state is left as it was.
            if (Proxy != null)
            {
                UIRoomSearchDlg dlg = Parent.Controller as UIRoomSearchDlg;
                if (dlg.FilterGameMode == (int)proxy.Mode)
                {
                    _check.isChecked = true;
                }
                else
                {
                    _check.Reset();
                }
            }
        }
    }
}
