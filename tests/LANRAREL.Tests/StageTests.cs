using Activities;
using DanceGame;
using Gameplay;
using ListItems;
using Metadata;
using UnityEngine;
using Xunit;

namespace LANRAREL.Tests
{
	/// <summary>
	/// The chapters and the star arena as the server's notices set them, and the star-normal
	/// tutorial from its prompt to its end.
	/// </summary>
	[Collection("Engine")]
	public class StageTests
	{
		/// <summary>
		/// With the handlers the game's reset registers, the stage notices set the chapters' stage
		/// point, the stage being played and the grade of a shipped sub-stage finished, and the arena
		/// notices the arena being played, the local player's result in it and the score of the
		/// shipped arena's star finished, which the arena's whole info resets.
		/// </summary>
		[Fact]
		public void StageAndArenaNotices_SetTheStagePointAndTheCurrentArena()
		{
			HandOnTests.LoadShippedMetadata();
			HandOnTests.Boot(false);
			StageManager stages = StageManager.GetInstance();
			ArenaManager arenas = ArenaManager.GetInstance();
			new LocalPlayer("self", Gender.Male).SetId(1L);

			StageInfoAllNotify all = new StageInfoAllNotify();
			all.stage_info.stage_point = 40;
			all.stage_info.stars = 3;
			Assert.Equal(HandleResult.OK, HandOnTests.Receive(all));
			Assert.Equal(40L, stages.GetStagePoint());
			Assert.Equal(3, stages.GetBadgeCount(SubChapterTemplate.BadgeType.Normal));
			HandOnTests.Receive(new StagePointNotify { stage_point = 55 });
			Assert.Equal(55L, stages.GetStagePoint());
			HandOnTests.Receive(new StageCurrentNotify { stageid = 1201 });
			Assert.Equal(1201, stages.GetCurrentStageId());
			StageFinishNotify finish = new StageFinishNotify { roleid = 1L };
			finish.stage.stageid = 1201;
			finish.stage.grade = 2;
			HandOnTests.Receive(finish);
			Assert.Equal(2, stages.GetStageGrade(1201));

			HandOnTests.Receive(new ArenaCurrentNotify { arenaid = 7 });
			Assert.Equal(7, arenas.CurrentArenaId);
			Assert.Equal(7, arenas.Progress.Level);
			ArenaResultNotify result = new ArenaResultNotify { roleid = 1L, arenaid = 7, grade = 2 };
			result.conditions.Add(5);
			result.scores.Add(0.9);
			result.results.Add((byte)1);
			HandOnTests.Receive(result);
			Assert.Equal(2, arenas.Progress.LastRank);
			Assert.True(arenas.Progress.GameScores[5].is_passed);
			ArenaFinishNotify star = new ArenaFinishNotify { roleid = 1L };
			star.arena.arenaid = 1310;
			star.arena.score = 900;
			HandOnTests.Receive(star);
			Assert.Equal(900L, arenas.TotalScore);
			HandOnTests.Receive(new ArenaInfoAllNotify());
			Assert.Equal(0L, arenas.TotalScore);
		}

		/// <summary>
		/// In the hall, with the shipped chart the start fetched, the star-normal prompt's OK enters
		/// the play room and starts the tutorial, its round on the shipped chart.
		/// </summary>
		[Fact]
		public void StarNormalStart_EntersThePlayRoomAndStartsTheTutorialOnTheShippedChart()
		{
			HandOnTests.Start();
			TutorialManager tutorials = TutorialManager.Instance();
			DanceDirector director = DanceDirector.GetInstance();
			try
			{
				Assert.Equal("song.ogg", director.ReadDanceTitle("song"));
				HandOnTests.SelectRole(1);
				HandOnTests.EnterHall();

				Assert.True(tutorials.CheckStarNormalStart(null));
				PopupMessage popup = UIControllerProvider.GetSysMessage().CurrentPopup();
				popup.OnOk(popup.Context);
				Assert.IsType<DanceTutorial>(tutorials.CurrentTutorial());
				Assert.IsType<CurrentRoom>(WorldBase.Current());
				Assert.Equal(GameMode.StarNormal, RoomState.GetInstance().GetGameMode());
				Assert.IsType<NoteProcessor>(director.GetCurrentState());
				Assert.Equal(0xf4241, RoomState.GetInstance().GetSelectedSceneIndex());
				// The play room loads, where the start puts up the tutorial's screen.
				Assert.True(FrameLoop.RunUntil(() => { SceneObjects.PutUp(); return Application.loadedLevelName == Game.Instance.playRoom; }, 300));
				SceneObjects.PutUp();
			}
			finally
			{
				Game.IsBackgroundDownloadEnabled = true;
				if (tutorials.CurrentTutorial() != null)
				{
					tutorials.EndTutorial();
				}
				tutorials.SetBubbleFinished(false);
				FrameLoop.Reset();
			}
		}
	}
}
