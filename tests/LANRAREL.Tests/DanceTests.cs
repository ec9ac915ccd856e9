using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using Activities;
using DanceGame;
using Gameplay;
using LANRAREL;
using LANRAREL.Rpcdata;
using Metadata;
using UnityEngine;
using Xunit;

namespace LANRAREL.Tests
{
	/// <summary>
	/// The 4-key dance round: a chart's marks judged against the music clock by the judge
	/// controller, then counted and scored by the local dancer. At 120 bpm a beat is 96 ticks and
	/// half a second, a frame is 1/30 s, and the music starts half a second before tick 0.
	/// </summary>
	[Collection("Engine")]
	public class DanceTests
	{
		const KeyCode Key = KeyCode.D;

		static int zips;

		/// <summary>
		/// A chart file body: the music block (named round, 120 bpm) and the tracks, one 4-key
		/// lane holding the marks given as position and length pairs.
		/// </summary>
		static BinaryReader Chart(params int[] marks)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			w.Write(5);
			w.Write(System.Text.Encoding.UTF8.GetBytes("round"));
			w.Write(120f);
			w.Write(0);
			w.Write(44100);
			w.Write(60000f);
			w.Write(0);
			w.Write(new byte[16]);
			w.Write(0);
			w.Write(0);
			w.Write(0);
			w.Write(0);
			w.Write(2646000f);
			for (int type = 0; type < 9; type++)
			{
				if (type != (int)TrackType.Hit)
				{
					w.Write(0);
					continue;
				}
				w.Write(1);
				w.Write(0);
				w.Write(marks.Length / 2);
				foreach (int value in marks)
				{
					w.Write(value);
				}
			}
			ms.Position = 0;
			return new BinaryReader(ms);
		}

		/// <summary>
		/// From the start, our role selected, in a clean round on the shipped records, enters the
		/// play room in the 4-key mode, ships the chart as a dance zip that the director downloads
		/// and loads, which brings the level vos4key whose lanes the start puts up (lane 0 on key
		/// D), and seats the local player as the dancer; then, from the opening scene, the sync
		/// command with no countdown starts the round. The boot object runs the downloads; its
		/// frame step is RunTo's.
		/// </summary>
		static StarPlayer Start(params int[] marks)
		{
			HandOnTests.Start();
			HandOnTests.SelectRole(1);
			Input.SetKey(Key, false);
			RoomState.GetInstance().Initialize();
			NoteRegistry.GetInstance().Clear();
			CurrentRoom.Enter(-1, CurrentRoom.EnterKind.WaitHall, GameMode.VOSNormal4Key);
			RoomState.GetInstance().SetDefaultMusicDifficulty(1);

			string root = Path.Combine(Path.GetTempPath(), "dance-tests");
			Directory.CreateDirectory(root);
			Game.WebRoot = "file://" + root + "/";
			string zip = "round" + (++zips) + ".zip";
			using (ZipArchive archive = new ZipArchive(File.Create(Path.Combine(root, zip)), ZipArchiveMode.Create))
			using (BinaryWriter w = new BinaryWriter(archive.CreateEntry("round.dw").Open()))
			{
				w.Write(9);
				w.Write((int)DanceType.c);
				w.Write(((MemoryStream)Chart(marks).BaseStream).ToArray());
			}
			DanceDirector director = DanceDirector.GetInstance();
			director.LoadDanceZip(zip);
			Assert.True(FrameLoop.RunUntil(() => director.ReadDanceTitle("round.dw") == "round", 30));
			director.LoadDanceFile("round.dw");
			File.Delete(Path.Combine(root, zip));
			// The chart is read: resources come from the shipped root again.
			Game.WebRoot = null;
			Assert.True(FrameLoop.RunUntil(() => { SceneObjects.PutUp(); return GameObject.Find("VosLanes") != null; }, 60));
			FrameLoop.Step();

			ActorRegistry.GetInstance().DespawnAll();
			StarPlayer player = new StarPlayer(1L, Metadata.Gender.Male);
			ActorRegistry.GetInstance().TryAdd(player);
			CourseController.Instance.ChangeState((int)CourseController.SceneId.PresentScene, (App.Layout.HostOptions)null);
			CommandDispatcher.Instance.DispatchCommand(new DanceSync { sec = 0 });
			Assert.IsType<DancingSceneAction>(CourseController.Instance.GetCurrentState());
			Assert.False(director.IsIdle());
			return player;
		}

		/// <summary>
		/// Runs the frames up to the given frame count since the music began, the key held down
		/// or not, the director stepping each frame as the boot object's Update has it.
		/// </summary>
		static void RunTo(int frame, bool keyDown)
		{
			Input.SetKey(Key, keyDown);
			while (Frame() < frame)
			{
				FrameLoop.Step();
				DanceDirector.GetInstance().UpdateDance();
			}
		}

		static int Frame()
		{
			return Mathf.RoundToInt((DanceDirector.GetInstance().GetMusic().GetPlayedTime() + 0.5f) * 30f);
		}

		static void Tap(int frame)
		{
			RunTo(frame - 1, false);
			RunTo(frame, true);
			RunTo(frame + 1, false);
		}

		[Fact]
		public void Round_FromChartToScore_JudgesOnTimeEarlyLateAndMissed()
		{
			StarPlayer player = Start(192, 1, 384, 1, 576, 1, 768, 1);

			// At frame 48 the music is 0.1 s past the first mark, which the 4.5-frame display
			// delay makes Perfect; frame 71 is 0.13 s before the second (Bad), frame 111 just
			// after the third (Great), and the fourth is never pressed.
			Tap(48);
			Tap(71);
			Tap(111);
			RunTo(150, false);

			Assert.Equal(1, player.JudgeStats[(int)JudgeGrade.Perfect]);
			Assert.Equal(1, player.JudgeStats[(int)JudgeGrade.Bad]);
			Assert.Equal(1, player.JudgeStats[(int)JudgeGrade.Cool]);
			Assert.Equal(1, player.JudgeStats[(int)JudgeGrade.Miss]);
			// The first hit starts no combo, Bad and Great extend it and the miss breaks it.
			Assert.Equal(0, player.Combo);
			Assert.Equal(2, player.MaxCombo);
			// 50 x 1.5 + 50 x 0.18 + 50 x 1.08: the grade rate, with the combo rate still 1.
			Assert.Equal(138f, player.Score, 3);
		}

		[Fact]
		public void PressBeforeTheWindowIsIgnored_AndAnUnpressedMarkIsMissedJustAfterIt()
		{
			// A mark's window runs from 0.3 s (57 ticks) before it to one tick and 0.2 s (38
			// ticks) after it: 135 to 231 for the mark at 192, 903 to 999 for the one at 960.
			// Frame 36 is tick 134, frame 38 tick 147, frame 171 tick 998, frame 172 tick 1004.
			StarPlayer player = Start(192, 1, 960, 1);
			Tap(36);
			Assert.Equal(0, player.JudgeStats[(int)JudgeGrade.Miss]);
			// Inside the window but 0.38 s early on the display clock: judged, and graded Miss.
			Tap(38);
			Assert.Equal(1, player.JudgeStats[(int)JudgeGrade.Miss]);

			RunTo(171, false);
			Assert.Equal(1, player.JudgeStats[(int)JudgeGrade.Miss]);
			RunTo(172, false);
			Assert.Equal(2, player.JudgeStats[(int)JudgeGrade.Miss]);
		}

		[Fact]
		public void HoldReleasedEarly_MissesTheRestOfItsTicksAndBreaksTheCombo()
		{
			// A hold from tick 192 to 384 is judged every 24 ticks, ends included: 9 judgements.
			StarPlayer player = Start(192, 192);
			RunTo(47, false);
			RunTo(65, true);
			RunTo(70, false);

			int perfect = player.JudgeStats[(int)JudgeGrade.Perfect];
			int miss = player.JudgeStats[(int)JudgeGrade.Miss];
			Assert.True(perfect >= 3);
			Assert.True(miss >= 3);
			Assert.Equal(9, perfect + miss);
			Assert.Equal(0, player.Combo);
			Assert.Equal(perfect - 1, player.MaxCombo);
		}

		[Fact]
		public void HoldKeptToItsEnd_ScoresEveryTick()
		{
			StarPlayer player = Start(192, 192);
			RunTo(47, false);
			RunTo(80, true);
			RunTo(85, false);

			Assert.Equal(0, player.JudgeStats[(int)JudgeGrade.Miss]);
			Assert.Equal(9, player.JudgeStats[(int)JudgeGrade.Perfect] + player.JudgeStats[(int)JudgeGrade.Cool]
				+ player.JudgeStats[(int)JudgeGrade.Nice]);
			Assert.Equal(8, player.Combo);
		}

		/// <summary>
		/// The new-hand hall's config gives the rooms the play-room scenes of the new-hand hall's
		/// own list (the shipped scene), not those of the free hall's (here none).
		/// </summary>
		[Fact]
		public void NewHandHallConfig_TakesThePlayRoomScenesOfTheNewHandHallsList()
		{
			HandOnTests.LoadShippedMetadata();
			PlayRoomSceneConfig playrooms = Config.Item<PlayRoomSceneConfig>();
			try
			{
				playrooms.freeHallSceneIndexs = new int[0];
				RoomState.GetInstance().LoadHallConfig(HallKind.NewHand);
				Assert.Equal(new[] { playrooms.scenes[0] }, RoomState.GetInstance().GetPlayRoomScenes());
			}
			finally
			{
				HandOnTests.LoadShippedMetadata();
				RoomState.GetInstance().Initialize();
			}
		}

		/// <summary>
		/// A room in each mode with its own rules, online, logged in to the test's listener and
		/// entered as the server's replies enter it, set as the server answers the mode and song
		/// choice, plays its round on the shipped records with the server's start, sync and results
		/// fed: the dancers stand in the shipped form of their mode, and the round ends through the
		/// results in the waiting room. Bubble, our role alone: the Bubble song's show time makes a
		/// bubble segment that a space press on its centre judges Perfect (the shipped bubble score
		/// of 100, while the star notes score apart), its key record sent with a byte a note judged
		/// before it and the bubble's grade. The lovers (one other dancer) and the two teams of two
		/// on the star song, the lovers' start and results still naming a dancer who left the room
		/// (role 99), and a team room of only two; four-key, the shipped four-key song's lanes
		/// judging their keys.
		/// </summary>
		[Theory]
		[InlineData(GameMode.StarBubble, 3, new float[] { -10f })]
		[InlineData(GameMode.StarLovers, 0xf4241, new float[] { -2f, 2f })]
		[InlineData(GameMode.StarTeam, 0xf4241, new float[] { -6f, -2f, 2f, 6f })]
		[InlineData(GameMode.StarTeam, 0xf4241, new float[] { -6f, -2f })]
		[InlineData(GameMode.VOSNormal4Key, 4, new float[] { -5f, 5f })]
		public void RoomModes_PlayTheirRoundsThroughTheResultsBack(GameMode mode, int song, float[] form)
		{
			bool bubble = mode == GameMode.StarBubble;
			HandOnTests.Start();
			// Logged in to the test's listener, where the bubble's key record is read.
			Socket server = HandOnTests.LogIn();
			try
			{
				HandOnTests.SelectRole(41, created: true);
				HandOnTests.EnterHall();
				GetPlayerShowInfo_Re show = new GetPlayerShowInfo_Re();
				show.equipment.Add(new GInventory { id = 1001, pos = 1 });
				DanceStart start = new DanceStart { musicid = song, mode = (int)mode };
				RoomDetailInfo_Re detail = new RoomDetailInfo_Re { roomid = 7, roomname = new Common.Octets("room") };
				for (int i = 0; i < form.Length; i++)
				{
					// Seated as pairs: a boy and a girl in each team.
					detail.list.Add(new RoomRoleInfo { roleid = 41 + i, player_type = (sbyte)(i == 0 ? 3 : 2),
						gender = (byte)(i % 2), team = (byte)(1 + i / 2) });
					start.players.Add(new DanceRoleInfo { roleid = 41 + i, gender = (byte)(i % 2),
						team = (byte)(1 + i / 2) });
				}
				if (mode == GameMode.StarLovers)
				{
					// A dancer who left the room since: the start still names it, seated last.
					start.players.Add(new DanceRoleInfo { roleid = 99, gender = 1, team = 1 });
				}
				HandOnTests.Receive(new RoomEnter_Re { roomid = 7 });
				HandOnTests.Receive(detail);
				HandOnTests.Receive(new RoomNotify { oper = 6, roleid = 41, para1 = (int)mode });
				HandOnTests.Receive(new RoomNotify { oper = 5, roleid = 41, para1 = song });
				for (int i = 1; i < form.Length; i++)
				{
					show.target_roleid = 41 + i;
					HandOnTests.Receive(show);
					HandOnTests.Receive(new RoomNotify { oper = 2, roleid = 41 + i });
				}
				Assert.True(FrameLoop.RunUntil(() =>
				{
					SceneObjects.PutUp();
					return RoomState.GetInstance().GetIsReady() && NoteRegistry.GetInstance().GetPlayers().TrueForAll(
						p => p.roleId == 41 || ItemRegistry.GetInstance().FindById(p.roleId).HasTransform());
				}, 600));

				WaitRoomWorld.StartDance();
				DanceDirector director = DanceDirector.GetInstance();
				// A room's round has no vote: once the opening confirmed the start, the sync.
				HandOnTests.Receive(start);
				Assert.True(FrameLoop.RunUntil(() =>
				{
					SceneObjects.PutUp();
					return Camera.main != null && Camera.main.GetComponent<MBStarCameraFollower>() != null;
				}, 600));
				HandOnTests.Receive(new DanceSync { sec = 1 });
				Assert.True(FrameLoop.RunUntil(() =>
				{
					SceneObjects.PutUp();
					return director.GetStatus() == DanceStatus.d;
				}, 600));
				Assert.Equal(mode, RoomState.GetInstance().GetGameMode());
				Assert.Equal(song, RoomState.GetInstance().GetSelectedSceneIndex());
				Assert.Equal(form, NoteRegistry.GetInstance().GetPlayers()
					.ConvertAll(p => ItemRegistry.GetInstance().FindById(p.roleId).GetGameObject().transform.position.x)
					.OrderBy(x => x));

				StarPlayer player = StarPlayer.Instance();
				if (mode == GameMode.VOSNormal4Key)
				{
					// The shipped chart's taps, a beat apart from tick 192, on the lanes the start
					// put up: each lane's key pressed on time.
					KeyCode[] keys = { KeyCode.D, KeyCode.F, KeyCode.J, KeyCode.K };
					for (int i = 0; i < keys.Length; i++)
					{
						Assert.True(FrameLoop.RunUntil(() => Frame() >= 48 + 15 * i, 300));
						Input.SetKey(keys[i], true);
						FrameLoop.Step();
						Input.SetKey(keys[i], false);
					}
					Assert.True(FrameLoop.RunUntil(() => Frame() >= 120, 300));
					Assert.Equal(4, player.JudgeStats[(int)JudgeGrade.Perfect]);
				}
				else
				{
					Assert.True(FrameLoop.RunUntil(() => Frame() >= 48, 300));
					Input.touches = new[] { new Touch { position = new Vector2(200f, 360f),
						phase = TouchPhase.Began } };
					FrameLoop.Step();
					Input.touches = null;
					// A bubble song's star note scores to the bubble; the bubble, to the round.
					Assert.Equal(bubble ? 100f : 0f, player.BubbleScore);
					Assert.Equal(bubble ? 0f : 100f, player.Score);
					// The bubble segment's centre is tick 864 (frame 150), shown 4.5 frames late.
					Assert.True(FrameLoop.RunUntil(() => Frame() >= 155, 300));
					Input.SetKey(KeyCode.Space, true);
					FrameLoop.Step();
					Input.SetKey(KeyCode.Space, false);
					Assert.Equal(100f, player.Score);
					// The tap at 576 lies in the show time, which takes it out of the bubble song.
					Assert.Equal(new[] { 1, 0, 0, bubble ? 2 : 3 }, player.JudgeCountsByGrade());
				}
				if (bubble)
				{
					// The bubble's key record as sent, a byte a note (the low byte of its record,
					// the tap's type 0 and its judge): the star note tapped Perfect, the two let
					// pass missed; then the bubble's own judge.
					BubbleKeyNormal sent = Assert.Single(HandOnTests.Sent<BubbleKeyNormal>(server));
					Assert.Equal(new[] { (byte)JudgeGrade.Perfect, (byte)JudgeGrade.Miss, (byte)JudgeGrade.Miss },
						sent.notes.Cast<byte>());
					Assert.Equal((byte)JudgeGrade.Perfect, sent.finalperf);
				}
				MusicEnd end = new MusicEnd();
				for (int i = 0; i < form.Length; i++)
				{
					end.scorelist.Add(new PlayerDanceScore { roleid = 41 + i, score = i == 0 ? player.Score : 0f });
				}
				if (mode == GameMode.StarLovers)
				{
					end.scorelist.Add(new PlayerDanceScore { roleid = 99 });
				}
				HandOnTests.Receive(end);
				Assert.IsType<StatisticsState>(CourseController.Instance.GetCurrentState());
				Assert.True(DanceDirector.GetInstance().IsIdle());
				Assert.Equal(player.Score, RoomState.GetInstance().GetDanceScores()[0].score);
				Assert.True(FrameLoop.RunUntil(() => WorldBase.Current() is WaitRoomWorld
					&& Application.loadedLevelName == Game.Instance.waitRoom, 1200));
			}
			finally
			{
				HandOnTests.LogOut(server);
				TutorialManager.Instance().SetBubbleFinished(false);
				FrameLoop.Reset();
			}
		}

		/// <summary>
		/// Offline from the start, on a copy of the shipped data and with no player kept on this
		/// machine: the boot object hands the shipped chart zip to the director; the login screen's
		/// offline choice logs in through the game's own local server, where a new role is created,
		/// which the hall sends on to its first tutorial, whose end the local server keeps as the
		/// role's customize data on this machine; back in the hall, left in StarTouch, a room is
		/// created, whose host we are: through the mode menu's entries and the confirm, StarNormal
		/// and then StarTouch are chosen with the mode's song, which the local server takes; the
		/// host's start is answered with the solo start of that song, whose touch chart the
		/// director loads; with what the start puts up there, the vote and the local server's sync
		/// start the round, two taps on the touch lane on time and two notes let pass are judged,
		/// and the round's end goes through the results back to the hall.
		/// </summary>
		[Fact]
		public void Offline_FromTheStart_ANewRolesTutorialThenItsRoomsModeMenuAndStarTouchRoundThroughTheResultsBackToTheHall()
		{
			string root = System.AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "LANRAREL.sln")))
			{
				root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
			}
			string data = Path.Combine(root, "Host", "Data");
			string dataRoot = Path.Combine(Path.GetTempPath(), "lanrarel-offline-" + System.Guid.NewGuid().ToString("N"));
			foreach (string file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
			{
				string copy = Path.Combine(dataRoot, "Data", Path.GetRelativePath(data, file));
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
			try
			{
				FrameLoop.DataRoot = dataRoot;
				FrameLoop.Paced = false;
				Game.WebRoot = null;
				GLinkClient.GetInstance().FetchNewProtocols(new System.Collections.Generic.List<LANRAREL.IO.Protocol>());
				HandOnTests.Boot(false);
				Game.Instance.enabled = true;
				Assert.True(FrameLoop.RunUntil(() => WorldBase.Current() is LoginWorldState && Game.CurProgress >= 1f, 600));
				Assert.Equal("song.ogg", DanceDirector.GetInstance().ReadDanceTitle("touch"));
				// The room state and the room's dancers live as long as the process: other tests
				// left theirs, so they start over from the loaded metadata.
				RoomState.GetInstance().Initialize();
				NoteRegistry.GetInstance().Clear();

				ListItems.UIControllerProvider.GetLogin().SetOfflineCallback();
				ListItems.PopupMessage popup = ListItems.UIControllerProvider.GetSysMessage().CurrentPopup();
				popup.OnOk(popup.Context);
				Assert.True(FrameLoop.RunUntil(() => WorldBase.Current() is PlayRoomScene, 30));
				Assert.Equal(NetworkState.Offline, Game.Instance.NetworkState);
				RoleCreator creator = new RoleCreator();
				creator.SetRoleName("offline");
				Assert.True(creator.CreateRole());
				TutorialManager tutorials = TutorialManager.Instance();
				Assert.True(FrameLoop.RunUntil(() => tutorials.CurrentTutorial() != null, 60));
				Assert.True(FrameLoop.RunUntil(() =>
				{
					SceneObjects.PutUp();
					return tutorials.CurrentTutorial() == null && WorldBase.Current() is PlayRoomScene;
				}, 900));
				Assert.Equal(1L, SessionController.GetInstance().GetRoleId());
				// Its end, as the local server keeps it (version 2, no guide finished, then the
				// tutorial flags: bubble off, guard off, and init on).
				Assert.Equal("AAAAAgAAAAAAAAAB", PlayerPrefs.GetString("RoleCustomize@1", null));
				Assert.Equal(GameMode.StarTouch, RoomState.GetInstance().GetGameMode());

				ListItems.UIControllerProvider.GetWaitHall().QuickCreateRoom();
				Assert.True(FrameLoop.RunUntil(() => WaitRoomWorld.Instance() != null, 30));
				ActivityControllers.ChooseMusicController menu = ListItems.UIControllerProvider.GetChooseMusic();
				ActivityControllers.SelectListController selector = ListItems.UIControllerProvider.GetCoveredSelect();
				Assert.True(menu.IsFreePlayMode());
				foreach ((GameMode mode, int song) in new[] { (GameMode.StarNormal, 0xf4241), (GameMode.StarTouch, 2) })
				{
					// The mode button opens the selector, whose pick and close hand the mode on; the
					// song list then offers the mode's song, which the player picks and confirms.
					menu.ShowGameModeSelector();
					Assert.Equal("gameModeSelect_title", selector.Title);
					selector.Select(selector.options.FindIndex(option => (GameMode)option.Value == mode));
					selector.Name();
					Assert.Equal(mode, menu.GetGameMode());
					Assert.Equal(new[] { -1, song }, menu.GetMusicList().Select(music => music.MusicId));
					menu.selectedMusicId = song;
					RequestSender.SendChooseMode(menu.GetGameMode());
					RoomState.GetInstance().SetGameMode(menu.GetGameMode());
					menu.PlayFirstAvailableMusic();
					FrameLoop.Step();
					Assert.Equal(mode, RoomState.GetInstance().GetGameMode());
					Assert.Equal(song, RoomState.GetInstance().GetSelectedSceneIndex());
				}
				WaitRoomWorld.StartDance();
				Assert.True(FrameLoop.RunUntil(() => CurrentRoom.GetInstance() != null, 30));

				// The start names the StarTouch song, whose touch chart the director now holds: the
				// star round's processor, six seconds long, the first lane of the timeline the chart's
				// difficulty file built holding the four taps on lane 7 from tick 192.
				Assert.Equal(PlayerRole.Solo, RoomState.GetInstance().GetRoomKind());
				Assert.Equal(RoleKind.c, CourseController.Instance.CurrentDanceType());
				Assert.Equal(GameMode.StarTouch, RoomState.GetInstance().GetGameMode());
				Assert.Equal(2, RoomState.GetInstance().GetSelectedSceneIndex());
				DanceDirector director = DanceDirector.GetInstance();
				Assert.IsType<NoteProcessor>(director.GetCurrentState());
				ElementGroup lane = ActionTimeline.Instance.Cast<ElementGroup>().First();
				Assert.Equal(4, lane.Children().Count);
				Assert.Equal(192, lane.Children()[0].GetPosition());
				Assert.Equal(PositionMarker.Direction.Option7, ((AerationNote)lane.Children()[0]).Data().GetDirection());
				Assert.Equal(1152, director.GetMusic().GetTotalBeatPos());
				Assert.IsType<LoadingSceneAction>(CourseController.Instance.GetCurrentState());
				Assert.True(FrameLoop.RunUntil(() => Application.loadedLevelName == Game.Instance.playRoom, 30));

				Assert.True(FrameLoop.RunUntil(() => { SceneObjects.PutUp(); return director.GetStatus() == DanceStatus.d; }, 600));
				Assert.IsType<DancingSceneAction>(CourseController.Instance.GetCurrentState());
				Assert.Single(DanceProcessorBase.GetInstance().GetDancers());
				foreach (int frame in new[] { 48, 108 })
				{
					Assert.True(FrameLoop.RunUntil(() => Frame() >= frame, 300));
					Input.touches = new[] { new Touch { position = new Vector2(200f, 360f), phase = TouchPhase.Began } };
					FrameLoop.Step();
					Input.touches = null;
				}
				Assert.True(FrameLoop.RunUntil(() => CourseController.Instance.GetCurrentState() is StatisticsState, 300));
				Assert.Equal(new[] { 2, 0, 0, 2 }, StarPlayer.Instance().JudgeCountsByGrade());
				Assert.Equal(200f, RoomState.GetInstance().GetDanceScores()[0].score);
				Assert.True(FrameLoop.RunUntil(() => WorldBase.Current() is PlayRoomScene, 900));
			}
			finally
			{
				GLinkClient.GetInstance().FetchNewProtocols(new System.Collections.Generic.List<LANRAREL.IO.Protocol>());
				TutorialManager.Instance().SetBubbleFinished(false);
				Game.IsBackgroundDownloadEnabled = true;
				FrameLoop.Reset();
				Directory.Delete(dataRoot, true);
			}
		}
	}
}
