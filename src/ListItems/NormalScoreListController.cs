/*
 * Shows or hides the normal score list once its dialog type loads. The flag is copied for the
 * callback, and nothing happens while ScoreListView is unassigned.
 */
namespace ListItems
{
	internal class NormalScoreListController : ControllerBase
	{
		public UIScoreListRoot ScoreListView;
		public NormalScoreListController (string name)
			: base (name)
		{
		}

		public void SetVisible(bool isShow)
		{
			bool show = isShow;
			global::DanceGame.DialogManager.Instance().GetUI(typeof (UIScoreListRoot), delegate (UnityEngine.Component obj)
				{
					if(ScoreListView != null)
					{
						ScoreListView.Show(show);
					}
				}
			);
		}
	}
}
