/*
 * Draws one management operation button with an optional count badge. A click passes the item's
 * operation to the club controller and then hides the owning manage dialog, whether or not an
 * operation was handled. Each update sets the caption and shows the badge from the item's count
 * callback.
 */
using UnityEngine;

public class UIClubPowerListItem : UIListItemBase
{
    private UILabel Label_number;
    private UILabel Label;
    private GameObject goApplyNumber;

    public UIClubPowerListItem()
    {
    }

    /// <summary>
    /// Widgets are cached on the first update only, with Label_number as the marker.
    /// </summary>
    private void FindCtrl()
    {
        if (this.Label_number == null)
        {
            this.Label_number = base.transform.GetComponentNull<UILabel>("Button/applyNumber/Label_number");
            this.Label = base.transform.GetComponentNull<UILabel>("Button/Label");
            this.goApplyNumber = base.transform.Find("Button/applyNumber").gameObject;
            UIEventListener.Get(base.transform.Find("Button").gameObject).onClick = this.OnClick;
        }
    }

    private void OnClick(GameObject go)
    {
        UIClubManageDlg.ManageOperationItem item = this.Proxy.GetItemData() as UIClubManageDlg.ManageOperationItem;
        if (item != null)
        {
            ActivityControllers.ClubController controller = UIControllerManager.GetUIController<ActivityControllers.ClubController>("UIClubMainController");
            if (controller != null)
            {
                controller.HandleManageOperation(item.Operation);
            }
        }

        if (this.Parent.Controller is UIClubManageDlg)
        {
            (this.Parent.Controller as UIClubManageDlg).Show(false);
        }
    }

    protected override void OnUpdateItem(DanceGame.ListItemData data)
    {
        UIClubManageDlg.ManageOperationItem item = data as UIClubManageDlg.ManageOperationItem;
        if (item != null)
        {
            this.FindCtrl();
            this.Label.text = item.Caption;
            // The badge shows only when the source returns more than 0. The text is still set when
            // it returns 0, with the badge hidden. The source is called twice, so the two reads
            // come from separate calls.
            NGUITools.SetActive(this.goApplyNumber, item.NumberSource != null && item.NumberSource() > 0);
            if (item.NumberSource != null)
            {
                this.Label_number.text = item.NumberSource().ToString();
            }
        }
    }
}
