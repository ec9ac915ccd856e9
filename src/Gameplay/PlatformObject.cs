/*
 * Base for the per-platform login objects and holder of the single shared instance the game uses.
 * Initialize picks a subclass once from the platform API's name; InitializeStatus then registers
 * message-bus handlers and loads the status mask and the per-bit values. The SDK's login, logout,
 * back-to-game, status-mask and purchase-receipt messages arrive through those handlers. They
 * refresh the cached user account and may log the network session out and back in. Subclasses
 * supply the channel type and the challenge response that the login server expects.
 */
using System;
using System.Collections;
using ActivityControllers;
using DanceGame;
using LANRAREL;
using LANRAREL.Common;
using ListItems;
using UnityEngine;

namespace Gameplay
{
	public abstract class PlatformObject
	{
		public delegate void PlatformCallback();

		public enum LoginType
		{
			Unknown,
			Platform,
			Guest,
			Reserved
		}

		/// <summary>
		/// Changed only through SetLoggedIn, which ignores requests while the platform name is
		/// empty.
		/// </summary>
		private bool isLoggedIn;

		public PlatformCallback OnLogin;

		public PlatformCallback OnLogout;

		public PlatformCallback OnRefresh;

		public PlatformCallback OnStatusChange;

		/// <summary>
		/// Bit flags that HasStatusFlag tests against PlatformStatus values, replaced whole by
		/// SetStatusMask.
		/// </summary>
		private int statusMask;

		private static PlatformObject instance;

		/// <summary>
		/// Indexed by bit position. RefreshStatusBits fills indices 0 to 30, and GetStatusBitValue
		/// reads the index of a status's lowest set bit.
		/// </summary>
		private int[] statusBitValues = new int[64];

		/// <summary>
		/// Starts as an empty account and is replaced on each RefreshUserAccount; the platform
		/// subclasses read UserName, UserId and Token from it when answering a challenge.
		/// </summary>
		private PlatformApiBase.UserAccount userAccount = new PlatformApiBase.UserAccount();

		private static string MessageTitle = "PlatformMessageTitle";

		protected PlatformObject()
		{
		}

		public abstract Octets BuildChallengeResponse(Challenge challenge, GLinkClient client);

		protected void SetLoggedIn(bool loggedIn)
		{
			// An unchanged value or an empty platform name leaves the flag as it was, so without a
			// platform name the flag stays false.
			if (isLoggedIn != loggedIn && !ApiManager.PlatformApi.GetPlatformName().IsNullOrEmpty())
			{
				isLoggedIn = loggedIn;
			}
		}

		public bool IsLoggedIn()
		{
			return isLoggedIn;
		}

		public int GetStatusMask()
		{
			return statusMask;
		}

		protected void SetStatusMask(int mask)
		{
			statusMask = mask;
		}

		public static bool IsPlatformReady()
		{
			if (ApiManager.PlatformApi != null)
			{
				return !string.IsNullOrEmpty(ApiManager.PlatformApi.GetPlatformName());
			}
			return false;
		}

		public static PlatformObject GetInstance()
		{
			return instance;
		}

		private static void SetInstance(PlatformObject platform)
		{
			instance = platform;
		}

		/// <summary>
		/// Runs once, and later calls return at once. An empty name gives InnerPlatform. Other
		/// names are matched exactly, by a leading "Common", by "line" anywhere in the lowercased
		/// name, or by substring, and several of them share CommonPlatform.
		/// </summary>
		public static void Initialize()
		{
			if (GetInstance() != null)
			{
				return;
			}
			string text = ApiManager.PlatformApi.GetPlatformName();
			if (text == string.Empty)
			{
				SetInstance(new InnerPlatform());
			}
			else if (text == "Laohu")
			{
				SetInstance(new LaohuPlatform());
			}
			else if (text == "PPS")
			{
				SetInstance(new PpsPlatform());
			}
			else if (text == "YY")
			{
				SetInstance(new YyPlatform());
			}
			else if (text == "PPTV")
			{
				SetInstance(new PptvPlatform());
			}
			else if (text == "4399")
			{
				SetInstance(new Platform4399());
			}
			else if (text == "ForGames")
			{
				SetInstance(new ForGamesPlatform());
			}
			else if (text.IndexOf("Common") == 0)
			{
				SetInstance(new CommonPlatform());
			}
			else if (text.ToLower().IndexOf("line") >= 0)
			{
				SetInstance(new CommonPlatform());
			}
			else if (text.IndexOf("Gamota") >= 0 || text == "VietnamGMOSDK")
			{
				SetInstance(new CommonPlatform());
			}
			else if (text == "CZSDK")
			{
				SetInstance(new CommonPlatform());
			}
			// Must follow instance creation, because the handlers and status bits it sets up
			// belong to the new instance.
			GetInstance().InitializeStatus();
			Debug.Log("PlatformObject: Platform Inited, PlatformName is " + text + ", LoginType is " + GetInstance().GetChannelType().ToString());
		}

		public virtual ChannelType GetChannelType()
		{
			return ChannelType.Inner;
		}

		public PlatformApiBase.UserAccount GetUserAccount()
		{
			return userAccount;
		}

		public void RefreshUserAccount()
		{
			userAccount = ApiManager.PlatformApi.GetUserAccount();
			Debug.Log("RefreshUserAccount ---> userNick:" + userAccount.NickName + ", userId:" + userAccount.UserId + ", userName:" + userAccount.UserName);
			if (OnRefresh != null)
			{
				OnRefresh();
			}
			// With a live connection, an unknown login type logs out and returns to the login
			// state. A known type whose user name differs from the session account resets the game
			// and logs in as the new user three frames later.
			if (GLinkClient.Instance.Status == LinkState.Connected)
			{
				if (GetLoginType() == LoginType.Unknown)
				{
					NetworkSession.Instance().Logout();
					LoginWorldState.Enter(true);
				}
				else if (userAccount.UserName != NetworkSession.Instance().Account())
				{
					Game.Reset();
					NetworkSession.Instance().Logout(false);
					Game.StartCoroutine(DelayedLogin(3, userAccount.UserName, userAccount.Token));
				}
			}
		}

		private IEnumerator DelayedLogin(int frames, string userName, string password)
		{
			// Each yield of null waits one frame, so frames = 3 yields three times before the
			// login.
			while (frames-- > 0)
			{
				yield return null;
			}
			// If the saved sub-server has no resolvable address, no login is attempted.
			if (LoginController.TryGetServerAddress(LoginController.GetSavedSubServer(), out var serverAddress, out var serverPort))
			{
				Game.Instance.Login(userName, password, serverAddress, serverPort);
				SessionController.GetInstance().SetIsGuest(true);
			}
		}

		public LoginType GetLoginType()
		{
			// 0 maps to Guest, 1 to Platform, and every other status to Unknown.
			int num = ApiManager.PlatformApi.GetLoginStatus();
			return num switch
			{
				0 => LoginType.Guest, 
				1 => LoginType.Platform, 
				_ => LoginType.Unknown, 
			};
		}

		public void Logout()
		{
			// The SDK logout is sent only when the login type is Guest or Platform.
			if (GetLoginType() != LoginType.Unknown)
			{
				Debug.Log("PlatformObject: Logout sent!" + UnityEngine.StackTraceUtility.ExtractStackTrace());
				ApiManager.PlatformApi.Logout();
			}
		}

		public void ShowUserCenter()
		{
			ApiManager.PlatformApi.CheckGuestAccount();
		}

		public void ShowPayment()
		{
			ApiManager.PlatformApi.EnterAccountHome();
		}

		public void ShowCommunity()
		{
			ApiManager.PlatformApi.EnterAccountForum();
		}

		public void InitializeStatus()
		{
			RegisterMessageHandlers();
			SetStatusMask(ApiManager.PlatformApi.GetDefaultStatusMask());
			RefreshStatusBits(int.MaxValue);
		}

		public void Login()
		{
			// With no network, or on a platform build whose auto-update has not succeeded, only a
			// hint is shown; otherwise the flag is set and the SDK login starts.
			if (ApiManager.SystemApi.GetNetworkMode() == NetworkMode.Unknow)
			{
				Metadata.LoginString loginString = Metadata.Config.Item<Metadata.LoginString>();
				SysMessageController.Popup(loginString.noNetworkHint);
			}
			else if (!string.IsNullOrEmpty(ApiManager.PlatformApi.GetPlatformName()) && !AutoUpdate.UpdateResult)
			{
				Metadata.LoginString loginString2 = Metadata.Config.Item<Metadata.LoginString>();
				SysMessageController.Popup(loginString2.notUpdateHint);
			}
			else
			{
				SetLoggedIn(true);
				Debug.Log("~~~~~~~~~~~~~~~~~~~~PlatformObject Login Called " + UnityEngine.StackTraceUtility.ExtractStackTrace());
				ApiManager.PlatformApi.Login();
			}
		}

		public bool HasStatusFlag(PlatformStatus status)
		{
			return (GetStatusMask() & (int)status) != 0;
		}

		private void RegisterMessageHandlers()
		{
			MessageBus.Register(MessageTitle, SystemMessageReciever.MSG_PLATFORM_LOGIN, 6000, OnPlatformLogin);
			MessageBus.Register(MessageTitle, SystemMessageReciever.MSG_PLATFORM_LOGOUT, 6000, OnPlatformLogout);
			MessageBus.Register(MessageTitle, SystemMessageReciever.MSG_PLATFORM_BACKTOGAME, 6000, OnBackToGame);
			MessageBus.Register(MessageTitle, SystemMessageReciever.MSG_PLATFORM_STATUS_MASK_CHANGE, 6000, OnStatusMaskChange);
			MessageBus.Register(MessageTitle, SystemMessageReciever.MSG_PLATFORM_IAP_RECEIPT, 6000, OnIapReceipt);
		}

		public void RequestPayment(global::Activities.PayOrder order, string description)
		{
			if (description == null)
			{
				// A null description defaults to the product id followed by a fixed suffix.
				description = order.GetProductId() + "R币";
			}
			ApiManager.PlatformApi.PayOrder(order.GetOrderId(), NetworkSession.Instance().ProfileIndex(), order.GetRmbAmount(), description);
		}

		public int GetStatusBitValue(PlatformStatus status)
		{
			if (status == PlatformStatus.None)
			{
				return 0;
			}
			int num = (int)status;
			int num2 = 0;
			// Shifts right until the lowest bit is 1, counting the shifts; status 8 (binary 1000)
			// gives index 3. None is handled above, since its value has no set bit.
			while ((num & 1) != 1)
			{
				num >>= 1;
				num2++;
			}
			return statusBitValues[num2];
		}

		private bool OnPlatformLogin(string[] args)
		{
			SetLoggedIn(false);
			RefreshUserAccount();
			if (OnLogin != null)
			{
				OnLogin();
			}
			return false;
		}

		private bool OnPlatformLogout(string[] args)
		{
			SetLoggedIn(false);
			RefreshUserAccount();
			return false;
		}

		private bool OnIapReceipt(string[] args)
		{
			// Empty args are ignored; the first argument is sent as the receipt along with the
			// local player's id.
			if (args.Length != 0)
			{
				Debug.Log("Receive Receipt from platform");
				ProtocolSender.SendProtocol(new AppValidateReceipt
				{
					app_receipt = new Octets(args[0]),
					roleid = LocalPlayer.GetInstance().GetId()
				});
			}
			return false;
		}

		private bool OnBackToGame(string[] args)
		{
			RefreshUserAccount();
			if (OnLogout != null)
			{
				OnLogout();
			}
			// The flag is cleared only after OnLogout has run, so that callback still sees the
			// earlier value.
			SetLoggedIn(false);
			return false;
		}

		private bool OnStatusMaskChange(string[] args)
		{
			// A missing or unparsable first argument falls back to the API's default status
			// mask.
			if (args.Length != 0 && int.TryParse(args[0], out var result))
			{
				SetStatusMask(result);
			}
			else
			{
				SetStatusMask(ApiManager.PlatformApi.GetDefaultStatusMask());
			}
			Debug.Log("StatusMask set to:0x" + GetStatusMask().ToString("X8") + ", msg is:" + (args.Length > 0 ? args[0] : string.Empty) + "," + (args.Length > 1 ? args[1] : string.Empty));
			// The optional second argument lists the bit positions to reload; if it is missing or
			// unparsable, int.MaxValue reloads all 31.
			if (args.Length <= 1 || !int.TryParse(args[1], out var result2))
			{
				result2 = int.MaxValue;
			}
			RefreshStatusBits(result2);
			return false;
		}

		private void RefreshStatusBits(int mask)
		{
			// Bits 0 to 30 cover the positive range of an int. Each set bit replaces that index
			// with the API's mapped value, and other indices keep theirs; a mask of 5 reloads
			// indices 0 and 2.
			for (int i = 0; i < 31; i++)
			{
				if ((mask >> i & 1) == 1)
				{
					statusBitValues[i] = ApiManager.PlatformApi.MapBitIndex(i);
				}
			}
		}
	}
}
