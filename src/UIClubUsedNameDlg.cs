/*
 * Dialog listing a club's former names, rebuilt from the club controller each time it is shown and
 * when the root calls UpdateUsedName.
 */
using LANRAREL.Rpcdata;

using DanceGame;
using ActivityControllers;

/// <summary>
/// 联盟曾用名列表界面
/// </summary>
public class UIClubUsedNameDlg : MBDlgBase
{
    private UILabel Label_title;

    private UIImageButton Button_close;

    private UIListView list_usedName;

    private ClubController _controller;


    protected override void OnPostInit()
    {
        Label_title = GetDlgItem<UILabel>("Label_title");
        Button_close = GetDlgItem<UIImageButton>("Button_close");

        list_usedName = GetDlgItem<UIListView>("list_usedName");
        list_usedName.SetPrefabType<UIClubUsedNameListItem>("item_usedName");
        list_usedName.DefaultItemType = "item_usedName";

        _controller = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
    }

    protected override void OnShowDialog()
    {
        UpdateUsedName();
    }

	public void UpdateUsedName()
    {
        // Rows are cleared first, so repeated refreshes do not duplicate names.
        list_usedName.RemoveAll();
        // Each record's name is turned into a string for its row, in the controller's order.
        foreach (DBFactionFormerNameInfo usedName in _controller.GetFormerNames())
        {
            list_usedName.AddItem(new UsedNameItem()
            {
                Name = usedName.name.ToString()
            });
        }
    }

    public class UsedNameItem : ListItemData
    {
        public string Name;
    }
}
