/// <summary>
/// Shows the club management operations as a list of buttons drawn by UIClubPowerListItem. Each
/// time the dialog is shown, the list is rebuilt from the controller's operations, and each item
/// carries its caption and operation. The ManageApply item also gets a callback that returns the
/// pending application count. UpdateApplyList re-evaluates that count by refreshing the existing
/// items without rebuilding the list.
/// </summary>
public class UIClubManageDlg : MBDlgBase
{
    private UIListView list_manageList;
    private ActivityControllers.ClubController _controller;

    public UIClubManageDlg()
    {
    }

    protected override void OnShowDialog()
    {
        this.UpdateMyTitle();
    }

    protected override void OnPostInit()
    {
        this.list_manageList = base.GetDlgItem<UIListView>("list_manageButton");
        this.list_manageList.DefaultItemType = "item_manageButton";
        this.list_manageList.SetPrefabType<UIClubPowerListItem>("item_manageButton");
        this.list_manageList.Controller = this;
        this.DlgModalType = ModalType.Transparent;
        // A transparent modal that closes when the panel around the list is clicked.
        this.ClickModalPanelToClose = true;
        this._controller = UIControllerManager.GetUIController<ActivityControllers.ClubController>("UIClubMainController");
    }

    public void UpdateApplyList()
    {
        foreach (var item in this.list_manageList)
        {
            item.RefreshItemUI();
        }
    }

    public void UpdateMyTitle()
    {
        // Clears the old items first so repeated shows don't duplicate entries; this relies on
        // OnPostInit having already set the list and the controller.
        this.list_manageList.RemoveAll();
        Metadata.ClubManageOperation[] operations = this._controller.GetManageOperations();
        for (int i = 0; i < operations.Length; i++)
        {
            this.list_manageList.AddItem(
                new ManageOperationItem()
                {
                    Caption = this._controller.GetManageOperationName(operations[i]),
                    Operation = operations[i]
                });

            // The item just added is the last one in the list; its callback yields 0 until the
            // controller is ready.
            if (operations[i] == Metadata.ClubManageOperation.ManageApply)
            {
                (this.list_manageList[this.list_manageList.Length - 1].GetItemData() as ManageOperationItem).NumberSource = () =>
                {
                    return this._controller.IsReady() ? this._controller.GetPendingApplyCount() : 0;
                };
            }
        }
    }

    public class ManageOperationItem : DanceGame.ListItemData
    {
        public Metadata.ClubManageOperation Operation;
        public string Caption;
        public getNumber NumberSource;

        public delegate int getNumber();
    }
}
