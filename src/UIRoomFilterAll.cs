/*
 * Checkbox row in the room search filter that stands for all game modes. Clicking it sets the
 * dialog's FilterGameMode to 0. Each update checks the box when the filter is 0 or below and
 * resets it otherwise.
 */
using DanceGame;
using UnityEngine;

public class UIRoomFilterAll : UIListItemBase
{
    private UICheckbox _check;

    private bool inited = false;

    private void Init()
    {
        if (!inited)
        {
            _check = transform.Find("Checkbox").GetComponent<UICheckbox>();
            // Assigning with = replaces any earlier click handler on the checkbox.
            UIEventListener.Get(transform.Find("Checkbox").gameObject).onClick = OnClickMode;
        }
    }
    private void OnClickMode(GameObject go)
    {
        UIRoomSearchDlg dlg = Parent.Controller as UIRoomSearchDlg;
        dlg.FilterGameMode = 0;
    }
    protected override void OnUpdateItem(ListItemData d)
    {
        Init();
        if (Proxy != null)
        {
            UIRoomSearchDlg dlg = Parent.Controller as UIRoomSearchDlg;
            // Any value of 0 or below counts as all modes.
            if (dlg.FilterGameMode <= 0)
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
