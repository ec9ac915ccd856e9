using System;
using System.IO;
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
		/// point and the stage being played, and the arena notices the arena being played and the
		/// local player's result in it.
		/// </summary>
		[Fact]
		public void StageAndArenaNotices_SetTheStagePointAndTheCurrentArena()
		{
			HandOnTests.LoadShippedMetadata();
			HandOnTests.Boot(false);
			StageManager.Initialize();
			StageManager stages = StageManager.GetInstance();
			ArenaManager arenas = ArenaManager.GetInstance();
			stages.RegisterHandlers();
			arenas.RegisterHandlers();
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
		}

		/// <summary>
		/// In the hall, once the start has fetched the shipped chart, the star-normal prompt's OK
		/// enters the play room and starts the tutorial on the shipped song; its guided round starts
		/// on the chart, steps through the tutorial's sections on the chart's beats, marks the
		/// tutorial done and ends it, which stops the round. The boot object's downloads run; its
		/// director step is RunDance's.
		/// </summary>
		[Fact]
		public void StarNormalStart_RunsTheTutorialsGuidedRoundOnTheShippedChartToItsEnd()
		{
			string root = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "LANRAREL.sln")))
			{
				root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
			}
			HandOnTests.LoadShippedMetadata();
			FrameLoop.Paced = false;
			HandOnTests.Boot(false);
			Game.WebRoot = "file://" + Path.Combine(root, "Host", "Data", "StreamingAssets", "TouchRes") + "/";
			TutorialManager tutorials = TutorialManager.Instance();
			DanceDirector director = DanceDirector.GetInstance();
			try
			{
				DownloadPrefetch.PrefetchGameRequired();
				Assert.True(FrameLoop.RunUntil(() => director.ReadDanceTitle("song") == "song.ogg", 60));
				LocalPlayer self = new LocalPlayer("self", Gender.Male);
				self.SetId(1L);
				ItemRegistry.GetInstance().RemoveById(1L);
				ItemRegistry.GetInstance().Add(self);
				new PlayRoomScene();
				Assert.False(tutorials.IsBubbleFinished());

				Assert.True(tutorials.CheckStarNormalStart(null));
				PopupMessage popup = UIControllerProvider.GetSysMessage().CurrentPopup();
				popup.OnOk(popup.Context);
				Assert.IsType<DanceTutorial>(tutorials.CurrentTutorial());
				Assert.IsType<CurrentRoom>(WorldBase.Current());
				Assert.Equal(0xf4241, RoomState.GetInstance().GetSelectedSceneIndex());
				Assert.IsType<JudgeController>(director.GetCurrentState());

				// Once the play room's level has loaded, the tutorial screen's root (its prefab, not
				// shown) gives the tutorial the sound source it stops at its end.
				FrameLoop.Step();
				GameObject screen = new GameObject("UITutorialRoot", typeof(AudioSource));
				screen.SetActive(false);
				UIControllerProvider.GetStarTutorial().BindTutorialRoot(screen.AddComponent<UITutorialRoot>());

				Assert.True(RunDance(() => !director.IsIdle(), 600));
				Assert.True(RunDance(() => !tutorials.HasTutorial(), 300));
				Assert.True(tutorials.IsBubbleFinished());
				Assert.True(director.IsIdle());
			}
			finally
			{
				tutorials.SetBubbleFinished(false);
				Game.WebRoot = null;
				Game.IsBackgroundDownloadEnabled = true;
				FrameLoop.Reset();
				if (tutorials.HasTutorial())
				{
					tutorials.EndTutorial();
				}
			}
		}

		/// <summary>
		/// Runs frames, the director stepping each as the boot object's Update has it, until done.
		/// </summary>
		static bool RunDance(Func<bool> done, int frames)
		{
			for (int n = 0; n < frames && !done(); n++)
			{
				FrameLoop.Step();
				DanceDirector.GetInstance().UpdateDance();
			}
			return done();
		}
	}
}
