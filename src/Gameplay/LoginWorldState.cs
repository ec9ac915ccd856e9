/*
 * Switches the game into the login world. Enter hides dialogs, stops music and clears per-account
 * state through ResetSystems. It then starts LoadRoutine and returns a new state object at once,
 * while loading continues over later frames. LoadRoutine loads the login scene and raises
 * Game.CurProgress in steps of 0.7, 0.8, 0.9 and 1 as it prepares dialogs, the login view,
 * downloads and system messages. At the end it opens the login menu for the platform channel,
 * closes the loading screen and clears isLoginPending.
 */
using System.Collections;
using Activities;
using ActivityControllers;
using App.Layout;
using DanceGame;
using ListItems;
using UnityEngine;

namespace Gameplay
{
	internal class LoginWorldState : WorldBase
	{
		/// <summary>
		/// Starts true, and this class only ever sets it to false, at the end of LoadRoutine.
		/// </summary>
		public static bool isLoginPending = true;

		private LoginWorldState()
		{
		}

		/// <summary>
		/// canlogin is not used until LoadRoutine finishes, where it enables or disables login on
		/// the view.
		/// </summary>
		public static LoginWorldState Enter(bool canlogin)
		{
			DialogManager.HideAllDialogs();
			DebugLog.Info("LoginWorld Start", new object[0]);
			// Reset runs synchronously before the scene load coroutine starts, so the new scene
			// sees cleared state.
			LoginWorldState result = new LoginWorldState();
			BackgroundMusicPlayer.Instance().StopPlayback();
			LoginWorldState.ResetSystems();
			Game.StartCoroutine(LoginWorldState.LoadRoutine(canlogin));
			// The player guide manager is switched off for the login world, and nothing in this
			// class turns it back on.
			PlayerGuideManager.enabled = false;
			return result;
		}

		/// <summary>
		/// Singletons that may be missing, namely the couple manager, the session controller and
		/// the local player, are null-checked; the rest are called directly.
		/// </summary>
		private static void ResetSystems()
		{
			if (CoupleManager.GetInstance() != null)
			{
				CoupleManager.GetInstance().Reset();
			}
			Game.Instance.IsShownGreenGamesHint = false;
			if (SessionController.GetInstance() != null)
			{
				SessionController.GetInstance().ClearRoleSelection();
			}
			GameSingleton.GetZeroTypeBagItems().ClearAll();
			((ItemInventory)ServerInventory.GetZeroTypeBagItems()).ClearAll();
			// Both bags are emptied first, and then the game's inventory is pointed at the cleared
			// client-side bag.
			Game.Instance.Inventory = GameSingleton.GetZeroTypeBagItems();
			TaskManager.GetInstance().Reset();
			PlayerGuideManager.Instance().ClearGuides();
			ActivityManager.GetInstance().Reset();
			PlayerIdMapper.GetInstance().Reset();
			ChatMessenger.Reset();
			RankManager.ClearTableCache();
			FriendMatchManager.GetInstance().ResetState();
			if (LocalPlayer.GetInstance() != null)
			{
				((Player)LocalPlayer.GetInstance()).SetMovementLocked(false);
			}
			ItemRegistry.GetInstance().Clear2();
			// Web player builds set the kick flag to 1, all others to 0.
			if (Application.isWebPlayer)
			{
				Game.Instance.BlKickUser = 1;
			}
			else
			{
				Game.Instance.BlKickUser = 0;
			}
			// The current hall goes back to Lobby and the room list hall to Normal.
			Game.Instance.HallType = HallKind.Lobby;
			Game.Instance.RoomListHallType = HallKind.Normal;
		}

		private static IEnumerator LoadRoutine(bool canlogin)
		{
			DialogManager.ResetGame();
			// The results of these getters are discarded; the calls are made only for whatever the
			// getters do.
			UIControllerProvider.GetPlayerGuide();
			UIControllerProvider.GetStarTutorial();
			UIControllerProvider.GetWaitingHint();
			UIControllerProvider.GetClubMain();
			// LoadLevel takes effect on a later frame; the modal layers are prepared after it is
			// requested.
			Application.LoadLevel("LoginWorld");
			yield return Game.StartCoroutine(DialogManager.Instance().PrepareModalLayers());
			Game.CurProgress = 0.7f;
			LoginController loadingView = UIControllerProvider.GetLogin();
			// The login view's own start routine must complete before progress moves on to 0.8.
			yield return Game.StartCoroutine(loadingView.StartRoutine());
			Game.CurProgress = 0.8f;
			// Pending downloads are waited on before the system message routine starts.
			yield return Game.WaitForDownload();
			yield return Game.StartCoroutine(SysMessageController.StartRoutine());
			Game.CurProgress = 0.9f;
			// The extra UI data loads once per session, only at graphic level 0 and only while not
			// yet patched.
			if (SystemSettings.GraphicLevel == 0 && !PatchConfig.HasPatched)
			{
				yield return Game.StartCoroutine(UiLoader.LoadLevelWithFlag("UIPrefabs_DanceData", false));
				yield return Game.StartCoroutine(UiLoader.LoadLevel("UIPrefabs_DanceData"));
				PatchConfig.HasPatched = true;
			}
			Game.CurProgress = 1f;
			loadingView.SetLoginEnabled(canlogin);
			// Without a platform object the login view is not switched to the menu state, and the
			// loading screen is not closed here.
			if (PlatformObject.GetInstance() != null)
			{
				ChannelType channelType = PlatformObject.GetInstance().GetChannelType();
				if (channelType == ChannelType.Internal)
				{
					DebugLog.Info("Game inner login", new object[0]);
					loadingView.SetLoginState(LoginController.LoginState.Menu);
					loadingView.SetLoginActive(true);
					MBLoadingUIRoot.Instance.Close();
				}
				else
				{
					// Both channel branches show the login menu and close the loading screen, but
					// only non-internal channels call IsLoggedIn(false) first.
					NetworkSession.Instance().IsLoggedIn(false);
					loadingView.SetLoginState(LoginController.LoginState.Menu);
					loadingView.SetLoginActive(true);
					MBLoadingUIRoot.Instance.Close();
				}
			}
			// Cleared only when the routine runs to the end; an earlier failure leaves the login
			// pending.
			LoginWorldState.isLoginPending = false;
		}

		public static LoginWorldState CurrentType()
		{
			// Returns null when the current world is of another type.
			return WorldBase.Current() as LoginWorldState;
		}

		public override Metadata.WorldType WorldType()
		{
			return Metadata.WorldType.LoginWorld;
		}
	}
}
