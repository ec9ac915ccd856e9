/*
 * Row that shows one former club name, finding its label on first use.
 */
using DanceGame;

using UnityEngine;

using Metadata;

public class UIClubUsedNameListItem : UIListItemBase
{
    private UILabel Label_usedName;

    protected override void OnUpdateItem(ListItemData data)
    {
        UIClubUsedNameDlg.UsedNameItem itemData = data as UIClubUsedNameDlg.UsedNameItem;
        if (itemData != null)
        {
            FindCtrl();
            Label_usedName.text = itemData.Name;
        }
    }

    private void FindCtrl()
    {
        // The label is looked up once and then kept for later updates of this row.
        if (Label_usedName == null)
        {
            Label_usedName = transform.GetComponentNull<UILabel>("Label_usedName");
        }
    }
}
