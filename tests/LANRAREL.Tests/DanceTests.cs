using System.IO;
using System.IO.Compression;
using System.Linq;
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

		static void Str(BinaryWriter w, string s)
		{
			w.Write(s != null);
			if (s != null)
			{
				w.Write(s);
			}
		}

		/// <summary>
		/// The two settings records a dancer reads when it enters a mode: no judge sections for
		/// the 4-key mode, and one aeration level; before them the room records, empty, that the
		/// room state reads when it is first made.
		/// </summary>
		static void LoadConfigs()
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			foreach (string room in new string[] { "PlayRoomSceneConfig:6", "WaitRoomSceneConfig:7", "GameModeListConfig:5" })
			{
				w.Write("Metadata." + room.Split(':')[0]);
				w.Write(new byte[int.Parse(room.Split(':')[1])]);
			}
			w.Write("Metadata.StarModeJudgeConfig2");
			w.Write(true);
			w.Write(1);
			w.Write(true);
			w.Write(0);
			Str(w, null);
			w.Write(true);
			w.Write(1);
			w.Write(true);
			w.Write(0);
			w.Write(false);
			w.Write("Metadata.StarNumericalValueConfig");
			w.Write(false);
			w.Write(0f);
			w.Write(0f);
			w.Write(false);
			w.Write(100f);
			w.Write(true);
			w.Write(1);
			w.Write("Metadata.RateInfo");
			w.Write(1f);
			w.Write(0);
			w.Write(true);
			w.Write(1);
			w.Write(3);
			w.Write(0f);
			w.Write(true);
			w.Write(1);
			w.Write(1f);
			w.Write(false);
			w.Write(false);
			w.Write(false);
			w.Write(0);
			w.Write(1f);
			Str(w, null);
			w.Write(false);
			w.Write(false);
			w.Write(1f);
			w.Write(false);
			w.Write(1f);
			ms.Position = 0;
			Config.Load(ms);
			Assert.Null(Config.ErrorInfo);
		}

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
		/// Enters the play room in the 4-key mode, ships the chart as a dance zip that the director
		/// downloads and loads, puts up lane 0 as the 4-key scene holds it and seats the local
		/// player as the dancer; then, from the opening scene, the sync command with no countdown
		/// starts the round. The boot object runs the downloads; its frame step is RunTo's.
		/// </summary>
		static StarPlayer Start(params int[] marks)
		{
			FrameLoop.Paced = false;
			HandOnTests.Boot(false);
			Input.SetKey(Key, false);
			LoadConfigs();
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

			GameObject lane = new GameObject("lane0");
			foreach (string name in new string[] { "GfxHitOnce", "GfxHitLong", "MarkHitOnce", "MarkHitLong", "Button", "HitTrack" })
			{
				new GameObject(name).transform.parent = lane.transform;
			}
			MBVosTrackSingleKey track = lane.AddComponent<MBVosTrackSingleKey>();
			track.index = 0;
			track.key = Key;
			FrameLoop.Step();

			LocalPlayer self = new LocalPlayer("self", Metadata.Gender.Male);
			self.SetId(1L);
			ItemRegistry.GetInstance().RemoveById(1L);
			ItemRegistry.GetInstance().Add(self);
			ActorRegistry.GetInstance().DespawnAll();
			StarPlayer player = new StarPlayer(1L, Metadata.Gender.Male);
			ActorRegistry.GetInstance().TryAdd(player);
			CourseController.Instance.a((int)CourseController.SceneId.PresentScene, (App.Layout.HostOptions)null);
			CommandDispatcher.Instance.DispatchCommand(new DanceSync { sec = 0 });
			Assert.IsType<DancingSceneAction>(CourseController.Instance.a());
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
			Assert.Equal(9, player.JudgeStats[(int)JudgeGrade.Perfect] + player.JudgeStats[(int)JudgeGrade.Cool] + player.JudgeStats[(int)JudgeGrade.Nice]);
			Assert.Equal(8, player.Combo);
		}

		[Fact]
		public void MusicEndCommand_EndsTheRoundOnTheResultsState()
		{
			StarPlayer player = Start(192, 1);
			Tap(48);

			// The results, as the server (or the local router) hands them on, end the round.
			MusicEnd end = new MusicEnd();
			end.scorelist.Add(new PlayerDanceScore { roleid = 1L, score = player.Score });
			CommandDispatcher.Instance.DispatchCommand(end);

			Assert.IsType<StatisticsState>(CourseController.Instance.a());
			Assert.True(DanceDirector.GetInstance().IsIdle());
			Assert.Equal(75f, RoomState.GetInstance().GetDanceScores()[0].score);
		}

		/// <summary>
		/// Offline from the start, on a copy of the shipped data: the boot object hands the shipped
		/// chart zip to the director; the login screen's offline choice logs in, through the game's
		/// own local server, with the role kept on this machine and enters the hall; a room is
		/// created, and the host's start is answered with the solo start, whose dance start loads
		/// the chart of the song it names and enters the play room; with what the start puts up
		/// there, the dancers are placed, the vote and the local server's sync start the round, two
		/// taps on time and two notes let pass are judged, and the round's end goes through the
		/// results back to the hall.
		/// </summary>
		[Fact]
		public void Offline_FromTheStart_ARoomPlaysTheSoloRoundThroughTheResultsBackToTheHall()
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
				// The role an earlier offline run kept on this machine, with the customize data kept
				// for it (version 2, no guide finished, dance partners on, then the tutorial flags:
				// bubble off, guard off, and init on: its first tutorial was played).
				PlayerPrefs.SetInt("HostPlayerRoleID", 1);
				PlayerPrefs.SetString("RoleCustomize@1", "AAAAAgAAAAABAAAB");
				Game.Instance.enabled = true;
				Assert.True(FrameLoop.RunUntil(() => WorldBase.Current() is LoginWorldState && Game.CurProgress >= 1f, 600));
				Assert.Equal("song.ogg", DanceDirector.GetInstance().ReadDanceTitle("song"));
				// The room state and the room's dancers live as long as the process: other tests
				// left theirs, so they start over from the loaded metadata.
				RoomState.GetInstance().Initialize();
				NoteRegistry.b().a();
				// So does the score calculator, which keeps the score tables it was first made with.
				typeof(ScoreCalculator).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);

				ListItems.UIControllerProvider.GetLogin().SetOfflineCallback();
				ListItems.PopupMessage popup = ListItems.UIControllerProvider.GetSysMessage().CurrentPopup();
				popup.OnOk(popup.Context);
				Assert.True(FrameLoop.RunUntil(() => WorldBase.Current() is PlayRoomScene, 30));
				Assert.Equal(NetworkState.Offline, Game.Instance.NetworkState);
				Assert.Equal(1L, SessionController.GetInstance().GetRoleId());

				ListItems.UIControllerProvider.GetWaitHall().QuickCreateRoom();
				Assert.True(FrameLoop.RunUntil(() => WaitRoomWorld.Instance() != null, 30));
				WaitRoomWorld.StartDance();
				Assert.True(FrameLoop.RunUntil(() => CurrentRoom.d() != null, 30));

				// The start names the room's star song, whose star chart the director now holds: the
				// star round's processor, six seconds long, the first lane of the timeline the chart's
				// difficulty file built holding the four taps from tick 192.
				Assert.Equal(PlayerRole.Solo, RoomState.GetInstance().GetRoomKind());
				Assert.Equal(RoleKind.c, CourseController.Instance.CurrentDanceType());
				Assert.Equal(GameMode.StarNormal, RoomState.GetInstance().GetGameMode());
				Assert.Equal(0xf4241, RoomState.GetInstance().GetSelectedSceneIndex());
				DanceDirector director = DanceDirector.GetInstance();
				Assert.IsType<NoteProcessor>(director.GetCurrentState());
				ElementGroup lane = ActionTimeline.Instance.Cast<ElementGroup>().First();
				Assert.Equal(4, lane.Children().Count);
				Assert.Equal(192, lane.Children()[0].GetPosition());
				Assert.Equal(1152, director.GetMusic().GetTotalBeatPos());
				Assert.IsType<LoadingSceneAction>(CourseController.Instance.a());
				Assert.True(FrameLoop.RunUntil(() => Application.loadedLevelName == Game.Instance.playRoom, 30));

				Assert.True(FrameLoop.RunUntil(() => { SceneObjects.PutUp(); return director.GetStatus() == DanceStatus.d; }, 600));
				Assert.IsType<DancingSceneAction>(CourseController.Instance.a());
				Assert.Equal(3, DanceProcessorBase.GetInstance().GetDancers().Length);
				foreach (int frame in new[] { 48, 108 })
				{
					Assert.True(FrameLoop.RunUntil(() => Frame() >= frame, 300));
					Input.touches = new[] { new Touch { position = new Vector2(200f, 360f), phase = TouchPhase.Began } };
					FrameLoop.Step();
					Input.touches = null;
				}
				Assert.True(FrameLoop.RunUntil(() => CourseController.Instance.a() is StatisticsState, 300));
				Assert.Equal(new[] { 2, 0, 0, 2 }, StarPlayer.Instance().JudgeCountsByGrade());
				Assert.Equal(200f, RoomState.GetInstance().GetDanceScores()[0].score);
				Assert.True(FrameLoop.RunUntil(() => WorldBase.Current() is PlayRoomScene, 900));
			}
			finally
			{
				GLinkClient.GetInstance().FetchNewProtocols(new System.Collections.Generic.List<LANRAREL.IO.Protocol>());
				Game.IsBackgroundDownloadEnabled = true;
				FrameLoop.Reset();
				Directory.Delete(dataRoot, true);
			}
		}
	}
}
