/*
 * Shows the item hint dialog for one item: the static Show fetches the shared controller from the
 * provider and calls ShowAt, which records the item id and collider and then asks the dialog
 * manager to load the hint dialog. Name and StartRoutine return those stored values, and once
 * loading finishes the dialog stored through SetHintDlg is shown.
 */
using UnityEngine;
namespace ActivityControllers
{
	public class ItemHintController : global::ListItems.ControllerBase
    {
        UIItemHintDlg hintDlg;
		BoxCollider hintCollider;
		int  hintItemId;

        public ItemHintController (string rootName)
            : base (rootName)
        {
        }

        public static void Show (int itemId, BoxCollider setcollider)
        {
            ItemHintController itemHintController = ListItems.UIControllerProvider.GetItemHint ();
            itemHintController.ShowAt (itemId, setcollider);
        }

        public void ShowAt (int itemId, BoxCollider setcollider)
        {
            SetBC (setcollider);
            SetItemID (itemId);
            DanceGame.DialogManager.Instance().GetUI (typeof (UIItemHintDlg), this.OnHintDlgLoaded);

        }

        public void SetHintDlg (UIItemHintDlg dlg)
        {
            hintDlg = dlg;
        }

        void SetBC (BoxCollider setcollider)
        {
			hintCollider = setcollider;
		
        }

        public BoxCollider StartRoutine ()
        {
			return hintCollider;
            
        }

        void SetItemID (int itemId)
        {
			hintItemId = itemId;
           
        }

        public int Name ()
        {
            return hintItemId;
        }

        void OnHintDlgLoaded (Component go)
        {
            // Needs hintDlg to have been stored through SetHintDlg by the time loading completes,
            // since it is used here without a null check.
            hintDlg.Show (true);
        }
        

    }
}
