// The start: does the engine's part and no more. It creates what the first scene holds, the UI
// cameras (blank) and the boot object with Game (and, once the play room level loaded, what its
// scenes and screen hold: SceneObjects), and runs frames through the engine stand-in's frame loop
// (paced, 30 a second), the game's log going to the console, until the game quits or the frame count
// given first on the command line ran. It also does the player's part at the screens that have no
// pictures here: at the login screen, once it has loaded, it logs in with the account and password
// given next (player / secret, the server stand-in's, by default) to the game server at
// PatchConfig.ServerHost, which the setting LANRAREL_SERVER_HOST points at this machine (127.0.0.1
// unless set otherwise), on PatchConfig.ServerPort, which the setting LANRAREL_SERVER_PORT gives
// (20022 unless set, e.g. the port a server started on port 0 took); at the role-create screen it
// creates a role named after the account; in the hall it closes the announcement once shown. A
// second into the hall (after the first tutorial, for a new role), online or offline, it makes a
// room, starts it and taps during the round.
using System;
using App.Layout;
using Gameplay;
using UnityEngine;

internal static class Program
{
	private static int Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : int.MaxValue;
		string account = args.Length > 1 ? args[1] : "player";
		string password = args.Length > 2 ? args[2] : "secret";
		if (Environment.GetEnvironmentVariable("LANRAREL_SERVER_HOST") == null)
		{
			Environment.SetEnvironmentVariable("LANRAREL_SERVER_HOST", "127.0.0.1");
		}
		FrameLoop.DataRoot = AppContext.BaseDirectory;
		FrameLoop.Paced = true;
		SceneObjects.PutUpUICameras();
		new GameObject("Game").AddComponent<Game>();
		bool loggingIn = false, creating = false, roomAsked = false, startAsked = false;
		WorldBase world = null;
		App.Layout.GameState state = null;
		int n = 0, hallFrame = 0;
		float tapped = 0f;
		for (; n < frames && !FrameLoop.QuitRequested; n++)
		{
			FrameLoop.Step();
			Input.touches = null;
			if (WorldBase.Current() != world)
			{
				world = WorldBase.Current();
				hallFrame = n;
				Console.WriteLine("Host: frame " + n + ", world " + (world == null ? "none" : world.WorldType() + " (" + world.GetType().Name + ")"));
			}
			if (Activities.CourseController.Instance.GetCurrentState() != state)
			{
				state = Activities.CourseController.Instance.GetCurrentState();
				Console.WriteLine("Host: frame " + n + ", dance " + (state == null ? "none" : state.GetType().Name));
				if (state is Activities.StatisticsState && DanceGame.StarPlayer.Instance() != null)
				{
					Console.WriteLine("Host: judged perfect, cool, nice, miss: " + string.Join(", ", DanceGame.StarPlayer.Instance().JudgeCountsByGrade()) + "; score " + ((DanceGame.DanceRole)DanceGame.StarPlayer.Instance()).GetScore());
				}
			}
			SceneObjects.PutUp();
			float played = DanceGame.DanceDirector.GetInstance().GetMusic().GetPlayedTime() - 0.1f;
			if (DanceGame.DanceDirector.GetInstance().GetStatus() == DanceGame.DanceStatus.d && played >= tapped + 1f)
			{
				// The player taps the left of the screen at half its height on each second of the
				// song: the star grid's left middle lane (4), or the touch halves' left upper lane (7).
				tapped = Mathf.Floor(played);
				Input.touches = new[] { new Touch { position = new Vector2(200f, 360f), phase = TouchPhase.Began } };
				Console.WriteLine("Host: frame " + n + ", tap");
			}
			if (!loggingIn && WorldBase.Current() is LoginWorldState && Game.CurProgress >= 1f)
			{
				loggingIn = true;
				if (account == "offline")
				{
					// "offline" in place of the account takes the login screen's offline choice and
					// the OK of the box it asks with; the game's own local server then answers.
					ListItems.UIControllerProvider.GetLogin().SetOfflineCallback();
					ListItems.PopupMessage popup = ListItems.UIControllerProvider.GetSysMessage().CurrentPopup();
					popup.OnOk(popup.Context);
					continue;
				}
				Game.Instance.NetworkState = LANRAREL.NetworkState.Onine;
				Game.Instance.Login(account, password, PatchConfig.ServerHost, PatchConfig.ServerPort);
			}
			else if (!creating && WorldBase.Current() is DanceGame.PlayRoomScene && SessionController.GetInstance().GetRoleId() <= 0)
			{
				creating = true;
				Activities.RoleCreator creator = new Activities.RoleCreator();
				creator.SetRoleName(account);
				creator.CreateRole();
			}
			else if (WorldBase.Current() is DanceGame.PlayRoomScene && GameObject.Find("UIUpdateInfoRoot") != null
				&& GameObject.Find("UIUpdateInfoRoot").GetComponent<UIUpdateInfoRoot>().Visible)
			{
				// The hall's announcement: the player reads it and closes it.
				Console.WriteLine("Host: frame " + n + ", the announcement closed");
				DanceGame.DialogManager.FindDialog("dialog_updateinfo").GetDlgItem("Button_close")
					.SendMessage("OnClick");
			}
			else if (!roomAsked && WorldBase.Current() is DanceGame.PlayRoomScene && SessionController.GetInstance().GetRoleId() > 0 && n >= hallFrame + 30)
			{
				// A second into the hall: a room of the player's own, in the hall's game mode
				// (StarTouch after the first tutorial), then its start.
				roomAsked = true;
				ListItems.UIControllerProvider.GetWaitHall().QuickCreateRoom();
			}
			else if (roomAsked && !startAsked && WaitRoomWorld.Instance() != null)
			{
				startAsked = true;
				WaitRoomWorld.StartDance();
			}
		}
		Console.WriteLine("Host: ran " + n + " frames" + (FrameLoop.QuitRequested ? ", the game quit" : string.Empty));
		return 0;
	}
}
