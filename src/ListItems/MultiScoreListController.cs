/*
 * Shows the multi-stage career score list and reports when it is done. StartRoutine resets the
 * shown flag and, outside room kinds d and a with a finished stage session, starts the award
 * dialog. SetVisible tracks the flag, and Name is true once both the list and the award dialog are
 * closed.
 */
namespace ListItems
{
	class MultiScoreListController : ControllerBase
	{
		private bool bScoreListShow = false;
		private UIScoreListCareerMulti m_UIScoreListRoot;

		public MultiScoreListController (string name)
			: base (name)
		{
		}

		public void Bind(UIScoreListCareerMulti _ui)
		{
			m_UIScoreListRoot = _ui;
		}

		public void StartRoutine()
		{
			bScoreListShow = false;
			if(global::Gameplay.RoomState.GetInstance().GetRoomKind() != global::Gameplay.PlayerRole.d &&
				global::Gameplay.RoomState.GetInstance().GetRoomKind() != global::Gameplay.PlayerRole.a &&
				global::Activities.StageManager.GetInstance().GetSession().IsFinished())
			{
				var target = UIControllerManager.GetUIController<CareerAwardController> ("UICareerCompleteAwardController");
				target.StartRoutine();
			}
		}

		public void SetVisible(bool isShow)
		{
			bool show = isShow;
			if(show)
			{
				// The flag is set before the dialog loads, so Name reads false at once.
				bScoreListShow = true;
				global::DanceGame.DialogManager.Instance().GetUI(typeof (UIScoreListCareerMulti), delegate (UnityEngine.Component obj)
					{
						m_UIScoreListRoot.DoModal();
					}
				);
			}
			else
			{
				if(m_UIScoreListRoot != null)
				{
					bScoreListShow = false;
					m_UIScoreListRoot.Show(false);
				}
			}
		}

		public bool Name
		{
			get
			{
				CareerAwardController target = UIControllerManager.GetUIController<CareerAwardController> ("UICareerCompleteAwardController");
				return !bScoreListShow && (target == null || !target.IsReady());
			}
		}
	}
}
