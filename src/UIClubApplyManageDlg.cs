/*
 * Shows the club's applications in a dialog. The list is rebuilt from the controller's
 * Applications each time the dialog opens or RefreshList is called. OnPostInit must run first: it
 * binds the list to UIClubApplyListItem rows and caches the controller that the rebuild reads.
 */
using UnityEngine;
using DanceGame;
using ActivityControllers;

public class UIClubApplyManageDlg : MBDlgBase
{
    private UIImageButton Button_cancel;
    private UILabel Label1;
    private UILabel Label2;
    private UILabel Label3;
    private UILabel Label_title;
    private UIListView list_applyList;
    private UISprite Sprite_separator;

    private ClubController controller;

    public UIClubApplyManageDlg()
    {
    }

    protected override void OnPostInit()
    {
        Button_cancel = GetDlgItem<UIImageButton>("Button_cancel");
        Label1 = GetDlgItem<UILabel>("Label1");
        Label2 = GetDlgItem<UILabel>("Label2");
        Label3 = GetDlgItem<UILabel>("Label3");
        Label_title = GetDlgItem<UILabel>("Label_title");
        list_applyList = GetDlgItem<UIListView>("list_applyList");
        list_applyList.DefaultItemType = "item_apply";
        // Registers the row prefab under the same key that is set as the default type, so AddItem
        // without a type creates UIClubApplyListItem rows.
        list_applyList.SetPrefabType<UIClubApplyListItem>("item_apply");
        Sprite_separator = GetDlgItem<UISprite>("Sprite_separator");

        controller = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
    }

    protected override void OnShowDialog()
    {
        this._ReloadList();
    }

    public void RefreshList()
    {
        this._ReloadList();
    }

    private void _ReloadList()
    {
        // Clearing first keeps the rebuild from duplicating rows. An empty Applications leaves the
        // list empty.
        list_applyList.RemoveAll();
        foreach (ClubController.ClubApplication item in controller.Applications)
        {
            list_applyList.AddItem(item);
        }
    }
}
