/*
 * Tracks whether the stage-complete award dialog is visible. StartRoutine marks it visible and
 * opens the dialog modally once it loads, Name clears the mark, and IsReady reports it to the
 * score list controllers.
 */
namespace ListItems
{
	public class CareerAwardController : ControllerBase
	{
		private bool isCompleteAwardDlgVisible = false;
		private UIScoreListStageAward m_UICompleteRoot;
		public CareerAwardController (string name)
			: base (name)
		{
		}

		public void Bind(UIScoreListStageAward dlg)
		{
			m_UICompleteRoot = dlg;
		}

		public void StartRoutine()
		{
			isCompleteAwardDlgVisible = true;
			global::DanceGame.DialogManager.Instance().GetUI(typeof (UIScoreListStageAward), delegate (UnityEngine.Component obj)
			{
				m_UICompleteRoot.DoModal();
			}
			);
		}

		public void Name()
		{
			isCompleteAwardDlgVisible = false;
		}

		public bool IsReady()
		{
			return isCompleteAwardDlgVisible;
		}
	}
}
