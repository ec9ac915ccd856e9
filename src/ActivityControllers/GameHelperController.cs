/*
 * Shows a helper dialog whose categories come from the helper catalog, and runs the element the
 * player picks. SetDialogVisible(true) requests the UI; once it is delivered, OnUIOpenned opens
 * modally the dialog given earlier through SetDialog.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ActivityControllers
{
	public class GameHelperController : ListItems.ControllerBase {
		private UIGameHelperDlg dialog;

		public GameHelperController(string name) : base(name)
		{
		}

		public void SetDialogVisible(bool visible)
		{
			if(visible){
				DanceGame.DialogManager.Instance().GetUI(typeof(UIGameHelperDlg), OnUIOpenned);
			}else{	//Close
				if(dialog != null)
					dialog.Show(false);
			}
		}

		public void SetDialog(UIGameHelperDlg dlg)
		{
			dialog = dlg;
		}

		public List<Metadata.GameHelperCategory> StartRoutine()
		{
			return Activities.HelperCatalog.Instance().Categories();
		}

		public bool TryApplyElement(Metadata.GameHelperElement element)
		{
			// On success the dialog may close itself and the helper's message pops up. On failure
			// the catalog's hint pops up when one is set, and false is returned.
			if(Activities.GameHelper.Instance().Execute(element))
			{
				if(Activities.GameHelper.Instance().AutoClose())
					SetDialogVisible(false);
				if(!string.IsNullOrEmpty(Activities.GameHelper.Instance().Message()))
					ListItems.SysMessageController.Popup(Activities.GameHelper.Instance().Message());

				return true;
			}else{
				if(!string.IsNullOrEmpty(Activities.HelperCatalog.Instance().CannotExecuteHint()))
					ListItems.SysMessageController.Popup(Activities.HelperCatalog.Instance().CannotExecuteHint());
			}

			return false;
		}

		void OnUIOpenned(UnityEngine.Component obj)
		{
			dialog.DoModal();
		}
	}
}
