using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Activities;
using ActivityControllers;
using DanceGame;
using Gameplay;
using ListItems;
using UnityEngine;
using Xunit;

namespace LANRAREL.Tests
{
	[Collection("Engine")]
	public class StartTests
	{
		/// <summary>
		/// The server stand-in started as its own process on a free port, with the account player /
		/// secret, what it logs added to the given log; the port it listens on, 0 if it does not.
		/// </summary>
		internal static Process StartServer(StringBuilder log, out int port)
		{
			ProcessStartInfo start = new ProcessStartInfo(
				Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet");
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "GameServer.dll"));
			start.ArgumentList.Add("0");
			start.ArgumentList.Add("player");
			start.ArgumentList.Add("secret");
			start.RedirectStandardOutput = true;
			Process server = Process.Start(start);
			server.OutputDataReceived += (sender, e) => { lock (log) log.AppendLine(e.Data); };
			server.BeginOutputReadLine();
			port = 0;
			for (int i = 0; i < 100 && port == 0; i++)
			{
				Thread.Sleep(100);
				lock (log)
				{
					Match listening = Regex.Match(log.ToString(), @"listening on 127\.0\.0\.1:(\d+)");
					port = listening.Success ? int.Parse(listening.Groups[1].Value) : 0;
				}
			}
			return server;
		}

		/// <summary>The game logged out of the server stand-in, and the link's close let go.</summary>
		internal static void LogOut()
		{
			NetworkSession.Instance().Logout();
			for (int i = 0; i < 100 && GLinkClient.GetInstance().GetSession() != null; i++)
			{
				Thread.Sleep(10);
			}
			GLinkClient.GetInstance().FetchNewProtocols(new List<LANRAREL.IO.Protocol>());
		}

		/// <summary>
		/// The boot object runs through the frame loop to the login world, with the shipped zone in
		/// the server list; the game's own login call against the server stand-in then logs in,
		/// lists no role, creates one, selects it and enters the world, whose server time answer
		/// sets the game's clock and whose player info answer enters the hall, which sends the new
		/// role on to its first tutorial; with what the start puts up there, the tutorial's round
		/// runs to its end, which the server keeps as the role's customize data, and back in the
		/// hall. A setting saved there is read back at the next start, whose login picks the role
		/// made before, whose base info brings its finished tutorial: it enters the hall, which asks
		/// for the activities, which the server lists, and stays there. A room made there, whose
		/// host we are, sends the hall's mode and its song, which the server keeps and starts the
		/// round on: two taps are judged and the server's end at the song's end goes through the
		/// results back to the waiting room.
		/// </summary>
		[Fact]
		public void Login_CreatesSelectsEntersTheHallAndPlaysARoomsRound_AgainstTheServerStandIn()
		{
			string root = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "LANRAREL.sln")))
			{
				root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
			}
			string dataRoot = Path.Combine(Path.GetTempPath(), "lanrarel-start-" + Guid.NewGuid().ToString("N"));
			foreach (string file in Directory.GetFiles(Path.Combine(root, "Host", "Data"), "*", SearchOption.AllDirectories))
			{
				string copy = Path.Combine(dataRoot, "Data", Path.GetRelativePath(Path.Combine(root, "Host", "Data"), file));
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
			StringBuilder serverLog = new StringBuilder();
			using (Process server = StartServer(serverLog, out int port))
			{
				try
				{
					Assert.NotEqual(0, port);
					int Logged(string line)
					{
						lock (serverLog) return Regex.Matches(serverLog.ToString(), Regex.Escape(line)).Count;
					}

					void Boot()
					{
						FrameLoop.DataRoot = dataRoot;
						FrameLoop.Paced = true;
						Game.CurProgress = 0f;
						HandOnTests.Boot(true);
						Assert.True(FrameLoop.RunUntil(() => WorldBase.Current() is LoginWorldState && Game.CurProgress >= 1f, 600));
					}
					Boot();
					Assert.True(LoginController.TryGetServerAddress(ServerList2.GetFirstServerId(), out string listedHost, out _));
					Assert.Equal("127.0.0.1", listedHost);

					Game.Instance.NetworkState = NetworkState.Onine;
					Game.Instance.Login("player", "secret", "127.0.0.1", port);
					Assert.True(FrameLoop.RunUntil(() => WorldBase.Current() is PlayRoomScene, 300));
					Assert.True(SessionController.GetInstance().GetRoleId() <= 0);

					RoleCreator creator = new RoleCreator();
					creator.SetRoleName("Dancer");
					Assert.True(creator.CreateRole());
					Assert.True(FrameLoop.RunUntil(() => Game.Instance.LoginTimeServer > 0, 300));
					Assert.True(SessionController.GetInstance().GetRoleId() > 0);
					Assert.InRange(Game.Instance.CurrentTimeServer - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -5, 5);
					// EnterHall clears the demo flag the role creation set.
					Assert.True(FrameLoop.RunUntil(() => !HallRoomPage.IsDemoActive(), 300));
					Assert.NotNull(UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController"));
					Assert.NotNull(UIControllerManager.GetUIController<SystemSettingsController>("UISystemSettingController"));
					lock (serverLog)
					{
						Assert.Contains("login of player accepted", serverLog.ToString());
						Assert.Contains("role created: role 1 'Dancer'", serverLog.ToString());
						Assert.Contains("role 1 entered the world", serverLog.ToString());
					}
					Assert.True(FrameLoop.RunUntil(() => Logged("player info of role 1 'Dancer'") == 1, 30));
					TutorialManager tutorials = TutorialManager.Instance();
					Assert.True(FrameLoop.RunUntil(() => tutorials.CurrentTutorial() != null, 30));
					Assert.IsType<DanceTutorial>(tutorials.CurrentTutorial());
					Assert.True(tutorials.IsCreatingRole());
					FrameLoop.Paced = false;
					Assert.True(FrameLoop.RunUntil(() =>
					{
						SceneObjects.PutUp();
						return tutorials.CurrentTutorial() == null && WorldBase.Current() is PlayRoomScene;
					}, 900));
					FrameLoop.Paced = true;
					Assert.True(tutorials.IsBubbleFinished());
					Assert.True(FrameLoop.RunUntil(() => Logged("customize data of role 1 'Dancer' kept") > 0, 30));
					SystemSettings.MusicVolume = 0.25f;
					SystemSettings.Save();
					Assert.Contains("f SystemSetting%20Music%20Volume 0.25", File.ReadAllText(Path.Combine(dataRoot, "PlayerPrefs.txt")));

					LogOut();
					SystemSettings.MusicVolume = 1f;
					// A new start knows of no finished tutorial until the server's base info tells.
					tutorials.SetBubbleFinished(false);
					int activitiesAsked = Logged("sent ActivityListNotify");
					Boot();
					Assert.Equal(0.25f, SystemSettings.MusicVolume);
					Game.Instance.NetworkState = NetworkState.Onine;
					Game.Instance.Login("player", "secret", "127.0.0.1", port);
					Assert.True(FrameLoop.RunUntil(() => WorldBase.Current() is PlayRoomScene && SessionController.GetInstance().GetRoleId() == 1, 300));
					Assert.True(FrameLoop.RunUntil(() => Logged("role 1 entered the world") == 2, 30));
					Assert.Equal(1, Logged("role created"));
					// The server time's answer asks for the activities, and entering the hall again; the
					// server answers each with its list.
					Assert.True(FrameLoop.RunUntil(() => Logged("sent ActivityListNotify") >= activitiesAsked + 2, 60));
					Assert.True(tutorials.IsBubbleFinished());
					Assert.Null(tutorials.CurrentTutorial());
					Assert.IsType<PlayRoomScene>(WorldBase.Current());

					// In the hall's mode, StarNormal now: a room of our own, whose host the server's
					// member entry makes us, takes the mode and its song; the server's start plays the
					// star chart, two taps on time are judged, and the server's end at the song's end
					// goes through the results back to the waiting room.
					Assert.Equal(Metadata.GameMode.StarNormal, RoomState.GetInstance().GetGameMode());
					UIControllerProvider.GetWaitHall().QuickCreateRoom();
					Assert.True(FrameLoop.RunUntil(() => WaitRoomWorld.Instance() != null && RoomState.GetInstance().GetRoomKind() == PlayerRole.c, 60));
					WaitRoomWorld.StartDance();
					DanceDirector director = DanceDirector.GetInstance();
					Assert.True(FrameLoop.RunUntil(() => { SceneObjects.PutUp(); return director.GetStatus() == DanceStatus.d; }, 600));
					Assert.Equal(Metadata.GameMode.StarNormal, CourseController.Instance.CurrentMode());
					Assert.Equal(0xf4241, RoomState.GetInstance().GetSelectedSceneIndex());
					foreach (int frame in new[] { 48, 108 })
					{
						Assert.True(FrameLoop.RunUntil(() => Mathf.RoundToInt((director.GetMusic().GetPlayedTime() + 0.5f) * 30f) >= frame, 300));
						Input.touches = new[] { new Touch { position = new Vector2(200f, 360f), phase = TouchPhase.Began } };
						FrameLoop.Step();
						Input.touches = null;
					}
					Assert.True(FrameLoop.RunUntil(() => CourseController.Instance.GetCurrentState() is StatisticsState, 300));
					Assert.Equal(new[] { 2, 0, 0 }, StarPlayer.Instance().JudgeCountsByGrade().Take(3));
					Assert.Equal(1L, Assert.Single(RoomState.GetInstance().GetDanceScores()).roleid);
					Assert.True(FrameLoop.RunUntil(() => WorldBase.Current() is WaitRoomWorld && Application.loadedLevelName == Game.Instance.waitRoom, 900));
					Assert.Equal(1, Logged("room 1: the song 1000001 ended"));
				}
				finally
				{
					LogOut();
					server.Kill();
					TutorialManager.Instance().SetBubbleFinished(false);
					FrameLoop.Reset();
					FrameLoop.Paced = false;
					Directory.Delete(dataRoot, true);
				}
			}
		}
	}
}
