// The start: does the engine's part and no more. It creates the boot object the first scene holds,
// adds Game, and runs frames through the engine stand-in's frame loop (paced, 30 a second), the
// game's log going to the console, until the game quits or the frame count given first on the
// command line ran. Given an account and a password next, it also does the player's part at the
// two screens that have no pictures here: at the login screen it logs in to the game server
// (PatchConfig.ServerHost:ServerPort; the setting LANRAREL_SERVER_HOST points it at 127.0.0.1), and
// at the role-create screen it creates a role named after the account.
using System;
using App.Layout;
using Gameplay;
using UnityEngine;

internal static class Program
{
	private static int Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : int.MaxValue;
		string account = args.Length > 2 ? args[1] : null;
		FrameLoop.DataRoot = AppContext.BaseDirectory;
		FrameLoop.Paced = true;
		new GameObject("Game").AddComponent<Game>();
		bool loggingIn = false, creating = false;
		int n = 0;
		for (; n < frames && !FrameLoop.QuitRequested; n++)
		{
			FrameLoop.Step();
			if (account != null && !loggingIn && WorldBase.Current() is LoginWorldState)
			{
				loggingIn = true;
				Game.Instance.NetworkState = LANRAREL.NetworkState.Onine;
				Game.Instance.Login(account, args[2], PatchConfig.ServerHost, PatchConfig.ServerPort);
			}
			else if (account != null && !creating && WorldBase.Current() is DanceGame.PlayRoomScene && SessionController.GetInstance().GetRoleId() <= 0)
			{
				creating = true;
				Activities.RoleCreator creator = new Activities.RoleCreator();
				creator.SetRoleName(account);
				creator.CreateRole();
			}
		}
		Console.WriteLine("Host: ran " + n + " frames" + (FrameLoop.QuitRequested ? ", the game quit" : string.Empty));
		return 0;
	}
}
