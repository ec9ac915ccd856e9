using System;
using System.Linq;
using System.Net.Sockets;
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
		/// From the start, our role selected, the stage notices set the chapters' stage point, the
		/// stage being played and the grade of a shipped sub-stage finished, and the arena notices
		/// the arena being played, the local player's result in it and the score of the shipped
		/// arena's star finished, which the arena's whole info resets.
		/// </summary>
		[Fact]
		public void StageAndArenaNotices_SetTheStagePointAndTheCurrentArena()
		{
			HandOnTests.Start();
			HandOnTests.SelectRole(1);
			StageManager stages = StageManager.GetInstance();
			ArenaManager arenas = ArenaManager.GetInstance();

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
			Assert.Equal(7, arenas.Progress.ArenaId);
			ArenaResultNotify result = new ArenaResultNotify { roleid = 1L, arenaid = 7, grade = 2 };
			result.conditions.Add(5);
			result.scores.Add(0.9);
			result.results.Add((byte)1);
			HandOnTests.Receive(result);
			Assert.Equal(2, arenas.Progress.ResultGrade);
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
		/// From the start, the shipped sub-stages resolve in their order, either way round, and a
		/// grade one past a sub-stage's grades has no badges.
		/// </summary>
		[Fact]
		public void SubStages_ResolveInOrder_AndAGradePastTheTemplateHasNoBadges()
		{
			HandOnTests.Start();
			StageManager stages = StageManager.GetInstance();
			Assert.Equal(-1, stages.ResolveStageOrder(1201, 1202));
			Assert.Equal(1, stages.ResolveStageOrder(1202, 1201));
			int grades = stages.GetSubChapterTemplate(1201).grades.Length;
			Assert.All(stages.GetGradeBadges(1201, grades + 1, 3), badge => Assert.Equal(SubChapterTemplate.BadgeType.None, badge));
		}

		/// <summary>
		/// Online, logged in to a listener of the test's own, in the hall of a role made as the
		/// role-create screen makes it, with the shipped chart the start fetched: before the
		/// star-normal tutorial is done, the chapter's sub-stage in the prompt's range (1201),
		/// started from the chapter screen's entries, offers the tutorial and asks for no room,
		/// while one outside it (1202) asks for its room with no prompt. That prompt cancelled, the
		/// arena star's button offers the tutorial in a prompt of its own, whose OK enters the play
		/// room and runs the tutorial from its shipped template on the star song, its sections
		/// shown as the beats reach them (the welcome before the instruction) to the last, which
		/// ends it, saves the role's customize data with the skip flag set and takes us back to the
		/// hall. The star's button then creates the arena's room with no prompt, and so does the
		/// sub-stage in the prompt's range.
		/// </summary>
		[Fact]
		public void StarNormalStart_RunsTheTutorialFromItsTemplate_ThenTheStarAndTheSubStageCreateTheirRooms()
		{
			HandOnTests.Start();
			Socket server = HandOnTests.LogIn();
			TutorialManager tutorials = TutorialManager.Instance();
			DanceDirector director = DanceDirector.GetInstance();
			try
			{
				Assert.Equal("song.ogg", director.ReadDanceTitle("song"));
				HandOnTests.SelectRole(41, created: true);
				HandOnTests.EnterHall();

				ActivityControllers.ChapterController chapter = UIControllerProvider.GetChapter();
				chapter.OpenProgress(-1, -1, -1);
				chapter.SetSubchapter(1201);
				chapter.StartSubchapter(false);
				PopupMessage prompt = UIControllerProvider.GetSysMessage().CurrentPopup();
				Assert.Equal("star_normal_start_words", prompt.Text);
				Assert.Empty(HandOnTests.Sent<RoomCreate>(server));
				// Out of the prompt's range, the sub-stage asks for its room as it would once the
				// tutorial is done.
				chapter.SetSubchapter(1202);
				chapter.StartSubchapter(false);
				Assert.Same(prompt, UIControllerProvider.GetSysMessage().CurrentPopup());
				RoomCreate stage = Assert.Single(HandOnTests.Sent<RoomCreate>(server));
				Assert.Equal(((int)RoomMode.StageSingleplayer, 1202), (stage.roomtype, stage.stageid));

				// The prompt cancelled as its box's cancel button cancels it, the star's button
				// shows its own.
				UIControllerProvider.GetSysMessage().CancelCurrent();
				StarArenaController arena = UIControllerProvider.GetStarArena();
				arena.OpenArenaAt(-1);
				arena.ConfirmSelection(false);
				PopupMessage popup = UIControllerProvider.GetSysMessage().CurrentPopup();
				Assert.Equal("star_normal_start_words", popup.Text);
				popup.OnOk(popup.Context);
				Assert.IsType<TutorialRunner>(tutorials.CurrentTutorial());
				Assert.IsType<CurrentRoom>(WorldBase.Current());
				Assert.Equal(GameMode.StarNormal, RoomState.GetInstance().GetGameMode());
				Assert.IsType<NoteProcessor>(director.GetCurrentState());
				Assert.Equal(0xf4241, RoomState.GetInstance().GetSelectedSceneIndex());
				// The play room loads, where the start puts up the tutorial's screen; the sections
				// run as the song's beats pass them, the last (beat 960) ending the tutorial. Each
				// frame notes whether the NPC's welcome has shown yet, and the instruction's content
				// (its dialog shows with the screen's title, its content only with a section's hint).
				int frames = 0, welcomed = 0, instructed = 0;
				Assert.True(FrameLoop.RunUntil(() =>
				{
					SceneObjects.PutUp();
					GameObject screen = GameObject.Find("UITutorialRoot");
					UITutorialRoot root = screen == null ? null : screen.GetComponent<UITutorialRoot>();
					frames++;
					if (welcomed == 0 && root != null && root.GetDialog("dialog_tutorialNPC1").IsShow())
					{
						welcomed = frames;
					}
					MBDlgBase instruction = root == null ? null : root.GetDialog("dialog_instruction");
					if (instructed == 0 && instruction != null && instruction.IsShow()
						&& instruction.IsItemShow("ctrlgroup_instructionContent"))
					{
						instructed = frames;
					}
					return tutorials.CurrentTutorial() == null;
				}, 900));
				Assert.NotEqual(0, welcomed);
				Assert.True(welcomed < instructed);
				Assert.True(tutorials.IsSkipTutorial());
				Assert.True(FrameLoop.RunUntil(() =>
				{
					SceneObjects.PutUp();
					return WorldBase.Current() is PlayRoomScene;
				}, 300));
				// The role's customize data (version 2, no guide finished, dance partners on, the
				// tutorial's bubble flag off, its skip and init flags on).
				Common.OctetsStream skipped = new Common.OctetsStream().marshal(2u).marshal(0u)
					.marshal(true).marshal(false).marshal(true).marshal(true);
				Assert.Equal(skipped.getBytes(),
					HandOnTests.Sent<PlayerCustomizeDataSet>(server).Last().customize_data.getBytes());

				arena.ConfirmSelection(false);
				chapter.OpenProgress(-1, -1, -1);
				chapter.SetSubchapter(1201);
				chapter.StartSubchapter(false);
				Assert.Same(popup, UIControllerProvider.GetSysMessage().CurrentPopup());
				Assert.Equal(new[] { ((int)RoomMode.DivisionFinals, 1310), ((int)RoomMode.StageSingleplayer, 1201) },
					HandOnTests.Sent<RoomCreate>(server).Select(create => (create.roomtype, create.stageid)));
			}
			finally
			{
				HandOnTests.LogOut(server);
				Game.IsBackgroundDownloadEnabled = true;
				if (tutorials.CurrentTutorial() != null)
				{
					tutorials.EndTutorial();
				}
				tutorials.SetSkipTutorial(false);
				tutorials.SetBubbleFinished(false);
				// The room state lives as long as the process: the next room is not a stage's or an arena's.
				RoomState.GetInstance().SetPlayPhase(RoomMode.Normal);
				FrameLoop.Reset();
			}
		}

		/// <summary>
		/// Online, logged in to a listener of the test's own, the server's replies fed once the
		/// game has asked, in the hall of a role made as the role-create screen makes it, whose
		/// login info says its tutorials done (the star-normal tutorial's skip flag set), and its
		/// progress past sub-stage 1201: sub-stage 1202, chosen and started from the chapter
		/// screen's entries, and then the arena's star, chosen and confirmed through the arena
		/// screen's button with no prompt, each ask for their room, play their round on the
		/// shipped star song their record names (four taps on time, all perfect), take what their
		/// result and finish notices give (1202 its grade and best, the star set 1310 its best and
		/// percent of the star's full point) and, once the score screen and the award screen close,
		/// come back to the waiting room. Back in the hall between the two, with no waiting-room
		/// screen up, a stage notice sets the stage point.
		/// </summary>
		[Fact]
		public void SubStageAndArenaStar_PlayTheirRoundsAndComeBackToTheWaitingRoom()
		{
			HandOnTests.Start();
			Socket server = HandOnTests.LogIn();
			try
			{
				HandOnTests.SelectRole(41, created: true);
				HandOnTests.EnterHall(starNormalDone: true);
				StageInfoAllNotify progress = new StageInfoAllNotify();
				progress.stage_info.passed_stages.Add(new LANRAREL.Rpcdata.Stage { stageid = 1201, score = 300, grade = 1 });
				HandOnTests.Receive(progress);
				StageManager stages = StageManager.GetInstance();
				int badges = stages.GetBadgeCount(SubChapterTemplate.BadgeType.Normal);

				ActivityControllers.ChapterController chapter = UIControllerProvider.GetChapter();
				chapter.OpenProgress(-1, -1, -1);
				chapter.SetSubchapter(1202);
				chapter.StartSubchapter(false);
				Assert.Equal(new[] { ((int)RoomMode.StageSingleplayer, 1202) },
					HandOnTests.Sent<RoomCreate>(server).Select(create => (create.roomtype, create.stageid)));
				StageResultNotify stageResult = new StageResultNotify { roleid = 41, stageid = 1202, grade = 2 };
				StageFinishNotify stageFinish = new StageFinishNotify { roleid = 41 };
				stageFinish.stage.stageid = 1202;
				stageFinish.stage.score = 400;
				stageFinish.stage.grade = 2;
				PlayRound(
					new RoomDetailInfo_Re { roomid = 7, roomtype = (int)RoomMode.StageSingleplayer, stageid = 1202 },
					stages.GetSubChapterTemplate(1202).musicId, new StageCurrentNotify { stageid = 1202 }, stageResult,
					stageFinish, () => UIControllerManager
						.GetUIController<SingleScoreListController>("UISingleStageScoreListController").StartRoutine());
				Assert.True(stages.IsStageUnlocked(1202));
				Assert.Equal(2, stages.GetStageGrade(1202));
				Assert.Equal(400, stages.GetBestScore(1202));
				Assert.True(stages.GetBadgeCount(SubChapterTemplate.BadgeType.Normal) > badges);

				// Back to the hall, from which the arena's star is chosen.
				HandOnTests.Receive(new RoomLeave_Re { roleid = 41 });
				Assert.True(FrameLoop.RunUntil(() =>
				{
					SceneObjects.PutUp();
					return Application.loadedLevelName == WorldType.RoleCreateRoom.ToString();
				}, 60));
				// A stage notice in the hall, with no waiting-room screen up, sets the stage point.
				HandOnTests.Receive(new StagePointNotify { stage_point = 60 });
				Assert.Equal(60L, stages.GetStagePoint());
				StarArenaController arena = UIControllerProvider.GetStarArena();
				arena.OpenArenaAt(-1);
				arena.ConfirmSelection(false);
				Assert.Equal(new[] { ((int)RoomMode.DivisionFinals, 1310) },
					HandOnTests.Sent<RoomCreate>(server).Select(create => (create.roomtype, create.stageid)));
				ArenaResultNotify arenaResult = new ArenaResultNotify { roleid = 41, arenaid = 1310, grade = 2 };
				ArenaFinishNotify arenaFinish = new ArenaFinishNotify { roleid = 41 };
				arenaFinish.arena.arenaid = 1310;
				arenaFinish.arena.score = 400;
				arenaFinish.arena.grade = 2;
				PlayRound(new RoomDetailInfo_Re { roomid = 8, roomtype = (int)RoomMode.DivisionFinals, arenaid = 1310 },
					ArenaManager.GetInstance().GetStarTemplate(1310).musicId, new ArenaCurrentNotify { arenaid = 1310 },
					arenaResult, arenaFinish, () => UIControllerManager.GetUIController<StarArenaScoreListController>(
						"UIStarArenaScoreListController").StartRoutine());
				ArenaManager.ArenaStar star = ArenaManager.GetInstance().FindCurrentStar(1310);
				Assert.Equal(2, star.Best);
				Assert.Equal(100, star.Percent);
				Assert.Equal(400L, ArenaManager.GetInstance().TotalScore);
			}
			finally
			{
				HandOnTests.LogOut(server);
				Input.touches = null;
				Game.IsBackgroundDownloadEnabled = true;
				// The room state lives as long as the process: the next room is not a stage's or an arena's.
				RoomState.GetInstance().SetPlayPhase(RoomMode.Normal);
				// The tutorials' flags live as long as the process: the next role has done none.
				TutorialManager.Instance().SetSkipTutorial(false);
				TutorialManager.Instance().SetBubbleFinished(false);
				FrameLoop.Reset();
			}
		}

		/// <summary>
		/// A stage or arena round from its room's creation, with our role the room's host and only
		/// dancer: the room and its current stage or star, the waiting room, the dance start on the
		/// record's song in StarNormal, the sync, a tap on each second of the song, the round's end,
		/// its result and finish notices; then the score screen's close and the award screen's,
		/// and the results take us back to the waiting room.
		/// </summary>
		static void PlayRound(RoomDetailInfo_Re detail, int music, Command current, Command result, Command finish, Action closeScore)
		{
			Assert.Equal(0xf4241, music);
			Assert.Equal(GameMode.StarNormal, RoomState.GetInstance().GetGameMode());
			HandOnTests.Receive(new RoomCreate_Re { roomid = detail.roomid });
			detail.mode = (int)GameMode.StarNormal;
			detail.music = music;
			detail.list.Add(new LANRAREL.Rpcdata.RoomRoleInfo { roleid = 41, player_type = 3 });
			HandOnTests.Receive(detail);
			HandOnTests.Receive(current);
			Assert.True(FrameLoop.RunUntil(() => { SceneObjects.PutUp(); return Application.loadedLevelName == Game.Instance.waitRoom; }, 60));
			// The waiting room's title names the record's track.
			Assert.EndsWith(" -- song", UIControllerProvider.GetWaitingRoom().GetRoomTitle());
			DanceStart start = new DanceStart { musicid = music, mode = (int)GameMode.StarNormal };
			start.players.Add(new LANRAREL.Rpcdata.DanceRoleInfo { roleid = 41 });
			HandOnTests.Receive(start);
			Assert.True(FrameLoop.RunUntil(() => { SceneObjects.PutUp(); return CourseController.Instance.GetCurrentState() is PresentSceneAction; }, 300));
			HandOnTests.Receive(new DanceSync { sec = 1 });
			DanceDirector director = DanceDirector.GetInstance();
			float tapped = 0f;
			Assert.True(FrameLoop.RunUntil(() =>
			{
				float played = director.GetMusic().GetPlayedTime() - 0.1f;
				bool tap = director.GetStatus() == DanceStatus.d && played >= tapped + 1f;
				tapped = tap ? Mathf.Floor(played) : tapped;
				Input.touches = tap ? new[] { new Touch { position = new Vector2(200f, 360f), phase = TouchPhase.Began } } : null;
				return played >= 5.5f;
			}, 600));
			Assert.Equal(new[] { 4, 0, 0, 0 }, StarPlayer.Instance().JudgeCountsByGrade());
			MusicEnd end = new MusicEnd();
			end.scorelist.Add(new LANRAREL.Rpcdata.PlayerDanceScore { roleid = 41, score = ((DanceRole)StarPlayer.Instance()).GetScore(), rank = 1 });
			HandOnTests.Receive(end);
			HandOnTests.Receive(result);
			HandOnTests.Receive(finish);
			Assert.Equal(400f, RoomState.GetInstance().GetDanceScores()[0].score);

			ScoreListController scoreList = UIControllerProvider.GetScoreList();
			Assert.True(FrameLoop.RunUntil(() => !scoreList.IsReady(), 300));
			closeScore();
			UIControllerManager.GetUIController<CareerAwardController>("UICareerCompleteAwardController").Name();
			Assert.True(FrameLoop.RunUntil(() => { SceneObjects.PutUp(); return WorldBase.Current() is WaitRoomWorld; }, 300));
			Assert.Equal(Game.Instance.waitRoom, Application.loadedLevelName);
		}
	}
}
