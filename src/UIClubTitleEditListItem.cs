/*
 * Row for one editable club title: shows the default title name, permission text and current name,
 * and writes the submitted input back into its TitleEditItem so the editor can read it on confirm.
 */
using UnityEngine;

using Metadata;

using DanceGame;
using ActivityControllers;

public class UIClubTitleEditListItem : UIListItemBase
{
    private UIInput Input_positionName;

    private UILabel Label_authority;

    private UILabel Label_position;


    private void FindCtrl()
    {
        // The input field doubles as the found flag, so lookup and the submit hookup happen once
        // per row object.
        if (Input_positionName == null)
        {
            Input_positionName = transform.GetComponentNull<UIInput>("Input_positionName");
            Label_authority = transform.GetComponentNull<UILabel>("Label_authority");
            Label_position = transform.GetComponentNull<UILabel>("Label_position");

            Input_positionName.onSubmit = OnInputChange;
        }
    }

    protected override void OnUpdateItem(ListItemData data)
    {
        UIClubTitleEditDlg.TitleEditItem itemData = data as UIClubTitleEditDlg.TitleEditItem;
        if (itemData != null)
        {
            var controller = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
            FindCtrl();
            // The row index plus one is the title; its default name is both the placeholder and
            // the position label.
            Input_positionName.defaultText = controller.GetDefaultTitleName((ClubTitle)(Proxy.GetItemIndex() + 1));
            Input_positionName.text = itemData.Name;
            Label_position.text = controller.GetDefaultTitleName((ClubTitle)(Proxy.GetItemIndex() + 1));
            Label_authority.text = itemData.Authority;
        }
    }

    private string Filter(string text)
    {
        return text;
    }

    private void OnInputChange(string context)
    {
        var data = Proxy.GetItemData() as UIClubTitleEditDlg.TitleEditItem;
        if (data != null)
        {
            string filterText = Filter(Input_positionName.text);
            if (filterText != Input_positionName.text)
            {
                Input_positionName.text = filterText;
            }
            // Stored on the shared item data, which the editor's confirm reads.
            data.Name = filterText;
        }
    }
}
