/*
 * Renders one pending club application row and forwards its approve and reject clicks to the club
 * controller. Child controls are found lazily on the first update, which also wires the click
 * handlers. Each handler reads the row's current data from the proxy at click time, so a recycled
 * row acts on whatever application it now shows.
 */
using UnityEngine;
using Metadata;
using DanceGame;
using ActivityControllers;

public class UIClubApplyListItem : UIListItemBase
{
	private UIImageButton Button_approve;
	private UIImageButton Button_reject;
	private UILabel Label_name;
	private UILabel Label_level;

	public UIClubApplyListItem()
	{
	}

	protected override void OnUpdateItem(ListItemData d)
	{
		ClubController.ClubApplication _applyItem = d as ClubController.ClubApplication;

		if (_applyItem != null)
		{
			ClubController controller = UIControllerManager.GetUIController<ClubController>("UIClubMainController");

			// Must run before the labels are touched, because the fields stay null until the first
			// call.
			this.FindCtrl();
			Label_name.text = _applyItem.RoleName;
            Label_name.color = controller.GetGenderColor(_applyItem.Gender);
			Label_level.text = _applyItem.Level.ToString();

            UIHelper.SetBackgroundActive(Button_approve.gameObject, !_applyItem.IsStillPending());
            UIHelper.SetBackgroundActive(Button_reject.gameObject, !_applyItem.IsStillPending());
		}
	}

	private void OnClickApprove(GameObject go)
	{
		// A row whose data is not an application ignores the click.
		ClubController.ClubApplication item = Proxy.GetItemData() as ClubController.ClubApplication;

		if (item != null)
		{
            ClubController controller = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
            controller.ApproveApplication(item);
		}
	}

	private void OnClickReject(GameObject go)
	{
        ClubController.ClubApplication item = Proxy.GetItemData() as ClubController.ClubApplication;

		if (item != null)
		{
            ClubController controller = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
            controller.RejectApplication(item);
		}
	}

    private void FindCtrl()
    {
        // Button_approve doubles as the already-initialised check, so the lookups and handler
        // wiring run only on a row's first update.
        if (Button_approve == null)
        {
            Button_approve = ExtendedGameObject.GetComponentNull<UIImageButton>(this.transform, "Button_approve");
            Button_reject = ExtendedGameObject.GetComponentNull<UIImageButton>(this.transform, "Button_reject");
            Label_name = ExtendedGameObject.GetComponentNull<UILabel>(this.transform, "Label_name");
            Label_level = ExtendedGameObject.GetComponentNull<UILabel>(this.transform, "Label_level");

            UIEventListener.Get(Button_approve.gameObject).onClick = OnClickApprove;
            UIEventListener.Get(Button_reject.gameObject).onClick = OnClickReject;
        }
    }
}
