/*
 * Shows the star arena score list and reports when it is done. StartRoutine resets the shown flag
 * and, outside room kinds d and a with finished arena progress, starts the award dialog.
 * SetVisible tracks the flag, and Name is true once both the list and the award dialog are closed.
 */
namespace ListItems
{
	class StarArenaScoreListController : ControllerBase
	{
		private bool bScoreListShow = false;
		private UIScoreListStarArena m_UIScoreListRoot;

		public StarArenaScoreListController (string name)
			: base (name)
		{
		}

		public void Bind(UIScoreListStarArena _ui)
		{
			m_UIScoreListRoot = _ui;
		}

		public void StartRoutine()
		{
			bScoreListShow = false;
			if(global::Gameplay.RoomState.GetInstance().GetRoomKind() != global::Gameplay.PlayerRole.d &&
				global::Gameplay.RoomState.GetInstance().GetRoomKind() != global::Gameplay.PlayerRole.a &&
				global::Activities.ArenaManager.GetInstance().Progress.IsFinished)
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
				global::DanceGame.DialogManager.Instance().GetUI(typeof (UIScoreListStarArena), delegate (UnityEngine.Component obj)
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
