using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Activities;
using DanceGame;
using Gameplay;
using UnityEngine;
using Xunit;

namespace LANRAREL.Tests
{
	[Collection("Engine")]
	public class StartTests
	{
		/// <summary>
		/// The boot object runs through the frame loop to the login world; the game's own login
		/// call against the server stand-in then logs in, lists no role, creates one, selects it
		/// and enters the world, whose server time answer sets the game's clock.
		/// </summary>
		[Fact]
		public void Login_CreatesSelectsAndEntersTheWorld_AgainstTheServerStandIn()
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
			ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet");
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "GameServer.dll"));
			start.ArgumentList.Add("0");
			start.ArgumentList.Add("player");
			start.ArgumentList.Add("secret");
			start.RedirectStandardOutput = true;
			using (Process server = Process.Start(start))
			{
				try
				{
					server.OutputDataReceived += (sender, e) => { lock (serverLog) serverLog.AppendLine(e.Data); };
					server.BeginOutputReadLine();
					int port = 0;
					for (int i = 0; i < 100 && port == 0; i++)
					{
						Thread.Sleep(100);
						lock (serverLog)
						{
							Match listening = Regex.Match(serverLog.ToString(), @"listening on 127\.0\.0\.1:(\d+)");
							port = listening.Success ? int.Parse(listening.Groups[1].Value) : 0;
						}
					}
					Assert.NotEqual(0, port);

					FrameLoop.Reset();
					FrameLoop.DataRoot = dataRoot;
					FrameLoop.Paced = true;
					GameObject cameras = new GameObject("UICameras");
					for (int i = 1; i <= 7; i++)
					{
						new GameObject("UIOrthoCamera" + i, typeof(Camera), typeof(UICamera)).transform.parent = cameras.transform;
					}
					cameras.AddComponent<MBUICameras>();
					new GameObject("Game").AddComponent<Game>();
					Assert.True(FrameLoop.RunUntil(() => WorldBase.Current() is LoginWorldState && Game.CurProgress >= 1f, 600));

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
					lock (serverLog)
					{
						Assert.Contains("login of player accepted", serverLog.ToString());
						Assert.Contains("role created: role 1 'Dancer'", serverLog.ToString());
						Assert.Contains("role 1 entered the world", serverLog.ToString());
					}
				}
				finally
				{
					NetworkSession.Instance().Logout();
					server.Kill();
					for (int i = 0; i < 100 && GLinkClient.GetInstance().GetSession() != null; i++)
					{
						Thread.Sleep(10);
					}
					GLinkClient.GetInstance().FetchNewProtocols(new List<LANRAREL.IO.Protocol>());
					FrameLoop.Reset();
					FrameLoop.Paced = false;
					Directory.Delete(dataRoot, true);
				}
			}
		}
	}
}
