/*
 * Routes the end-of-game score list to one of five sub controllers, chosen by play phase or lovers
 * mode. The constructor creates and registers them, plus the award controller, under fixed names
 * that the single, multi and arena controllers look up. Name decides whether a score list applies
 * and records the play phase. IsReady uses that recorded phase to ask the matching controller
 * whether it is done. StartRoutine gives a wait time that grows with the number of dance scores.
 */
using Metadata;

namespace ListItems
{
	///////////////////////////////////////////////////////////////////////////////
	// 结算界面管理
	///////////////////////////////////////////////////////////////////////////////
	internal class ScoreListController : ControllerBase
	{
		private global::Gameplay.RoomMode m_queryType;
		private NormalScoreListController m_normalScoreListController;
		private LoversScoreListController m_loversScoreListController;
		private MultiScoreListController m_multiStageScoreListController;
		private SingleScoreListController m_singleStageScoreListController;
		private StarArenaScoreListController m_starArenaScoreListController;

		/// <summary>
		/// Read once, when the controller is built.
		/// </summary>
		private DialogWaitConfig m_tConfDialogWait = Config.Item<DialogWaitConfig>();
		public ScoreListController (string name)
			: base (name)
		{
			m_normalScoreListController = new NormalScoreListController("UINormalScoreListController");
			UIControllerManager.AddUIController(m_normalScoreListController);

			m_loversScoreListController = new LoversScoreListController("UILoversScoreListController");
			UIControllerManager.AddUIController(m_loversScoreListController);

			m_multiStageScoreListController = new MultiScoreListController("UIMultiStageScoreListController");
			UIControllerManager.AddUIController(m_multiStageScoreListController);

			m_singleStageScoreListController = new SingleScoreListController("UISingleStageScoreListController");
			UIControllerManager.AddUIController(m_singleStageScoreListController);

			m_starArenaScoreListController = new StarArenaScoreListController("UIStarArenaScoreListController");
			UIControllerManager.AddUIController(m_starArenaScoreListController);

			UIControllerManager.AddUIController(new CareerAwardController("UICareerCompleteAwardController"));

		}

		public void SetVisible(bool isShow)
		{
			// Phases c, d and f come before lovers mode; everything else goes to the normal list.
			if(global::Gameplay.RoomState.GetInstance().GetPlayPhase() == global::Gameplay.RoomMode.c)
			{
				m_singleStageScoreListController.SetVisible(isShow);
			}
			else if (global::Gameplay.RoomState.GetInstance().GetPlayPhase() == global::Gameplay.RoomMode.d)
			{
				m_multiStageScoreListController.SetVisible(isShow);
			}
			else if (global::Gameplay.RoomState.GetInstance().GetPlayPhase() == global::Gameplay.RoomMode.f)
			{
				m_starArenaScoreListController.SetVisible(isShow);
			}
			else if (global::DanceGame.GameModeRules.GetInstance().IsLovers())
			{
				m_loversScoreListController.SetVisible(isShow);
			}
			else
			{
				m_normalScoreListController.SetVisible(isShow);
			}
		}

		public new int StartRoutine()
		{
			// Base wait plus a per-score factor, truncated to int. Example: ScoreList 3, four
			// scores and factor 2 give 11.
			return (int)(m_tConfDialogWait.ScoreList + global::Gameplay.RoomState.GetInstance().GetDanceScores().Count * m_tConfDialogWait.ScoreWaitFactor);
		}

		public bool Name()
		{
				var worldMng = global::Gameplay.RoomState.GetInstance();
				// No score list outside an active game or result phase, or in room kind a.
				if ((!worldMng.IsActiveGame() && !worldMng.IsResultPhase()) || worldMng.GetRoomKind() == global::Gameplay.PlayerRole.a)
				{
					return false;
				}

				m_queryType = worldMng.GetPlayPhase();
				return true;
			}

		public new bool IsReady()
		{
				// Depends on m_queryType from the last Name call; other phases report ready at
				// once.
				if(m_queryType == global::Gameplay.RoomMode.c)
				{
					return m_singleStageScoreListController.Name;
				}
				else if (m_queryType == global::Gameplay.RoomMode.d)
				{
					return m_multiStageScoreListController.Name;
				}
				else if (m_queryType == global::Gameplay.RoomMode.f)
				{
					return m_starArenaScoreListController.Name;
				}
				return true;
			}
	}
}
