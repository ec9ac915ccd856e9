/*
 * Shows or hides the lovers score list once its dialog type loads. The flag is copied for the
 * callback, and nothing happens while LoversView is unassigned.
 */
namespace ListItems
{
	internal class LoversScoreListController : ControllerBase
	{
		public UIScoreListLoversRoot LoversView;
		public LoversScoreListController (string name)
			: base (name)
		{
		}

		public void SetVisible(bool isShow)
		{
			bool show = isShow;
			global::DanceGame.DialogManager.Instance().GetUI(typeof (UIScoreListLoversRoot), delegate (UnityEngine.Component obj)
				{
					if(LoversView != null)
					{
						LoversView.Show(show);
					}
				}
			);
		}
	}
}
