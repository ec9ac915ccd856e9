/*
 * Drives the login screen and two lottery screens on top of ControllerBase. LoginController
 * listens to platform events and shows the menu, the login dialog or the server list according to
 * a stored LoginState. It resolves the chosen sub-server to a host and a randomly picked port,
 * starts the game login, and saves the choices in PlayerPrefs. A static flag lets AutoLogin stop
 * and resume once the platform reports a login. LotteryController keeps a template, a remembered
 * bag slot and a pending position, and spends or buys tickets. TigerLotteryController adds single
 * and batch spins, whose results come back through OnPositionUpdated until a roll ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ListItems;
using Gameplay;
using DanceGame;
using Activities;
using App.Layout;
using LANRAREL;
using LANRAREL.IO;
using UnityEngine;

namespace ActivityControllers
{
	/// <summary>
	/// Holds two server selections in different units. selectedSubServer is a server id from
	/// ServerList2. selectedServer is that id's index into ServerList2.GetServerAddresses, and
	/// SetSelectedSubServer keeps the two in step. Both stay at -1 until a server-select dialog is
	/// attached.
	/// </summary>
	public class LoginController : ControllerBase
	{
		private LoginState loginState;
		private bool loginActive;
		private MBLogin loginDialog;
		private MBDialogLoginMenu loginMenu;
		private MBDialogServerSelList serverSelectDialog;
		private int selectedServer = -1;
		private int selectedSubServer = -1;
		/// <summary>
		/// Static so that the instance handler OnPlatformLogin and the static AutoLogin share it.
		/// AutoLogin sets it when it has to hand off to the platform login, and OnPlatformLogin
		/// clears it once that login arrives.
		/// </summary>
		private static bool waitingPlatformLogin = false;
		public LoginController ( string s ) : base ( s )
		{
			// These three subscriptions are removed in Unsubscribe. Removing a newly built
			// delegate works because delegates compare equal by target and method.
			PlatformObject.GetInstance ().OnRefresh += new PlatformObject.PlatformCallback ( this.RefreshUserName );
			PlatformObject.GetInstance ().OnLogin += new PlatformObject.PlatformCallback ( this.OnPlatformLogin );
			PlatformObject.GetInstance ().OnStatusChange += new PlatformObject.PlatformCallback ( this.OnPlatformStatusChanged );
		}
		public override void Unsubscribe ()
		{
			PlatformObject.GetInstance ().OnRefresh -= new PlatformObject.PlatformCallback ( this.RefreshUserName );
			PlatformObject.GetInstance ().OnLogin -= new PlatformObject.PlatformCallback ( this.OnPlatformLogin );
			PlatformObject.GetInstance ().OnStatusChange -= new PlatformObject.PlatformCallback ( this.OnPlatformStatusChanged );
		}
		private void OnPlatformLogin ()
		{
			// Only resumes an AutoLogin that stopped to wait for the platform. Platform logins
			// that AutoLogin did not start do nothing here.
			if ( waitingPlatformLogin )
			{
				LoginController.StartLoginCoroutine ();
				waitingPlatformLogin = false;
			}
		}
		private void OnPlatformStatusChanged ()
		{
			// While the platform reports a login, a waiting text is animated until that state
			// ends. The logged-out branch shows the account text right away.
			if ( PlatformObject.GetInstance ().IsLoggedIn () )
			{
				Game.StartCoroutine ( this.WaitPlatformLogin () );
				Metadata.LoginString current = Metadata.Config.Item<Metadata.LoginString> ();
				if ( current != null )
				{
					WaitingHintPage.GetInstance ().ShowHint ( current.platformWaitingLogin );
				}
			}
			else
			{
				this.RefreshUserName ();
				WaitingHintPage.GetInstance ().StartRoutine ();
			}
		}
		/// <summary>
		/// Appends 0 to 3 dots, changing every 0.6 seconds. With text "W" the user name shows "W",
		/// "W.", "W..", "W...", then "W" again. Once IsLoggedIn turns false the loop ends, the hint
		/// page routine starts, and the account text replaces the animation.
		/// </summary>
		private IEnumerator WaitPlatformLogin ()
		{
			int dotCount = 0;
			Metadata.LoginString conf = Metadata.Config.Item<Metadata.LoginString> ();
			while ( PlatformObject.GetInstance ().IsLoggedIn () )
			{
				string text = conf.platformWaitingLogin;
				for ( int i = 0 ; i < dotCount ; i++ )
				{
					text += ".";
				}
				this.SetCredentials ( text , string.Empty , Color.blue );
				dotCount++;
				if ( dotCount == 4 )
				{
					dotCount = 0;
				}
				yield return new WaitForSeconds ( 0.6f );
			}
			WaitingHintPage.GetInstance ().StartRoutine ();
			this.RefreshUserName ();
			yield break;
		}
		private void RefreshUserName ()
		{
			// An empty platform uid shows the configured no-username hint in red with a blank
			// password. Otherwise the display name and session token fill the fields in white.
			if ( ExtendedString.IsNullOrEmpty ( PlatformObject.GetInstance ().GetUserAccount ().Uid ) )
			{
				Metadata.LoginString current = Metadata.Config.Item<Metadata.LoginString> ();
				this.SetCredentials ( current.noUsernameHint , string.Empty , Color.red );
			}
			else
			{
				this.SetCredentials ( PlatformObject.GetInstance ().GetUserAccount ().DisplayName , PlatformObject.GetInstance ().GetUserAccount ().SessionToken , Color.white );
			}
		}
		private bool OnShowMessage ( string[] o )
		{
			SysMessageController.Popup ( o [0] );
			return false;
		}
		private void ClearPlatformLogo ()
		{
			this.loginMenu.SetPlatformLogo ( string.Empty );
		}
		public override IEnumerator CreateRoutine ()
		{
			return DialogManager.Instance ().EnsureUI ( typeof ( MBRootLogin ) );
		}
		public void SetLoginDialog ( MBLogin mBLogin )
		{
			this.loginDialog = mBLogin;
		}
		/// <summary>
		/// The logo is cleared only after the field is assigned, because ClearPlatformLogo reads
		/// loginMenu.
		/// </summary>
		public void SetLoginMenu ( MBDialogLoginMenu mBDialogLoginMenu )
		{
			this.loginMenu = mBDialogLoginMenu;
			this.ClearPlatformLogo ();
		}
		public void TogglePlatformLogin ()
		{
			// Before the platform has a login type, this action starts platform login; afterwards
			// the same action opens payment.
			if ( PlatformObject.GetInstance ().GetLoginType () == PlatformObject.LoginType.Unknown )
			{
				PlatformObject.GetInstance ().Login ();
			}
			else
			{
				PlatformObject.GetInstance ().ShowPayment ();
			}
		}
		public void SetServerSelectDialog ( MBDialogServerSelList mBDialogServerSelList )
		{
			this.serverSelectDialog = mBDialogServerSelList;
			// Attaching the list restores the saved sub-server id. SetSelectedSubServer replaces
			// an id that ServerList2 does not contain with the first server id, for example the
			// default 0 when nothing was saved and 0 is not listed.
			this.SetSelectedSubServer ( LoginController.GetSavedSubServer () );
		}
		/// <summary>
		/// Either target may be null. Only the menu receives the colour, and only the dialog
		/// receives the password.
		/// </summary>
		public void SetCredentials ( string userName , string password , Color cl )
		{
			if ( this.loginDialog != null )
			{
				this.loginDialog.UserName = userName;
				this.loginDialog.Password = password;
			}
			if ( this.loginMenu != null )
			{
				this.loginMenu.SetUserName ( userName , cl );
			}
		}
		/// <summary>
		/// The state itself is kept by SetLoginState. Activation loads the login root UI, and
		/// OnLoginRootLoaded then applies that stored state. The system status is reset in both
		/// directions.
		/// </summary>
		public void SetLoginActive ( bool value )
		{
			this.loginActive = value;
			if ( value )
			{
				DialogManager.Instance ().GetUI ( typeof ( MBRootLogin ) , new Action<Component> ( this.OnLoginRootLoaded ) );
			}
			else
			{
				this.HideAll ();
			}
			SysStatusController.SetStatus ( SysStatusController.SysStatus.None );
		}
		private void HideAll ()
		{
			if ( this.loginMenu != null )
			{
				this.loginMenu.Show ( false );
			}
			if ( this.loginDialog != null )
			{
				this.loginDialog.Show ( false );
			}
			if ( this.serverSelectDialog != null )
			{
				this.serverSelectDialog.Show ( false );
			}
			this.SetBackgroundVisible ( false );
		}
		private void SetBackgroundVisible ( bool value )
		{
		}
		/// <summary>
		/// Polls once per frame until the platform has the Ready flag, then starts platform login.
		/// </summary>
		private IEnumerator WaitAndLogin ()
		{
			while ( !PlatformObject.GetInstance ().HasStatusFlag ( PlatformStatus.Ready ) )
			{
				yield return null;
			}
			PlatformObject.GetInstance ().Login ();
			yield break;
		}
		/// <summary>
		/// With a ready platform, the client goes online and Login runs the game login at once. Any
		/// other state shows the platform panels and, if a login is pending, waits for Ready on a
		/// coroutine hosted by loginMenu, so loginMenu must be set at that point. Without a ready
		/// platform, the state picks the panel directly, and Login also starts platform login.
		/// </summary>
		private void ApplyLoginState ( LoginState state )
		{
			if ( PlatformObject.IsPlatformReady () )
			{
				Game.Instance.NetworkState = NetworkState.Onine;
				if ( state == LoginState.Login )
				{
					this.PerformLogin ();
				}
				else
				{
					this.ShowPlatform ();
					if ( LoginWorldState.isLoginPending )
					{
						this.loginMenu.StartCoroutine ( this.WaitAndLogin () );
					}
				}
			}
			else
			{
				this.SetBackgroundVisible ( true );
				switch ( state )
				{
				case LoginState.Menu:
					this.ShowMenu ();
					break;
				case LoginState.Login:
					PlatformObject.GetInstance ().Login ();
					this.ShowLogin ();
					break;
				case LoginState.Platform:
					this.ShowPlatform ();
					break;
				}
			}
		}
		public void SetLoginState ( LoginState state )
		{
			// The state is stored even while inactive, so that a later SetLoginActive(true) can
			// apply it.
			this.loginState = state;
			if ( this.loginActive )
			{
				this.ApplyLoginState ( state );
			}
		}
		private void ShowMenu ()
		{
			if ( this.loginMenu != null )
			{
				this.loginMenu.Show ( true );
			}
			if ( this.loginDialog != null )
			{
				this.loginDialog.Show ( false );
			}
			if ( this.serverSelectDialog != null )
			{
				this.serverSelectDialog.Show ( false );
			}
		}
		/// <summary>
		/// Shows the same panels as ShowMenu: menu on, login dialog and server list off.
		/// </summary>
		private void ShowPlatform ()
		{
			if ( this.loginMenu != null )
			{
				this.loginMenu.Show ( true );
			}
			if ( this.loginDialog != null )
			{
				this.loginDialog.Show ( false );
			}
			if ( this.serverSelectDialog != null )
			{
				this.serverSelectDialog.Show ( false );
			}
		}
		private void ShowLogin ()
		{
			if ( this.loginMenu != null )
			{
				this.loginMenu.Show ( false );
			}
			if ( this.loginDialog != null )
			{
				this.loginDialog.Show ( true );
				this.loginDialog.ShowLogin ();
				// The fields are read-only on every channel except Inner. On other channels
				// PerformLogin takes the credentials from the platform account instead.
				if ( PlatformObject.GetInstance ().GetChannelType () != Gameplay.ChannelType.Inner )
				{
					this.loginDialog.SetInputFieldReadOnly ( true );
				}
				else
				{
					this.loginDialog.SetInputFieldReadOnly ( false );
				}
				Game.Instance.NetworkState = NetworkState.Onine;
			}
		}
		public void SetServerSelectVisible ( bool value )
		{
			if ( this.serverSelectDialog != null )
			{
				if ( value )
				{
					this.serverSelectDialog.DoModal ();
					this.serverSelectDialog.RefreshUI ();
				}
				else
				{
					this.serverSelectDialog.Show ( false );
				}
			}
		}
		/// <summary>
		/// Template errors take precedence over config errors. At most one popup is shown, and a
		/// true result makes PerformLogin stop.
		/// </summary>
		private bool CheckConfigError ()
		{
			System.Exception ex = Metadata.Template.ErrorInfo;
			if ( ex == null )
			{
				ex = Metadata.Config.ErrorInfo;
			}
			if ( ex != null )
			{
				SysMessageController.Popup ( ex.Message , PopupMessage.MessageBoxStyle.Default );
				return true;
			}
			return false;
		}
		public static void EnableAllInterfaces ()
		{
			// Looks up the registered instance by name and expects both loginDialog and loginMenu
			// to be set.
			LoginController uIController = UIControllerManager.GetUIController<LoginController> ( "UILoginController" );
			uIController.loginDialog.SetInterfaceEnable ( true );
			uIController.loginMenu.EnableInterface ( true );
		}
		/// <summary>
		/// The order matters. Config errors stop everything. Non-Inner channels replace the typed
		/// credentials with the platform account name and session token, or, if the platform has no
		/// login yet, start platform login and return. Without a selected server nothing is sent or
		/// saved. Otherwise the sub-server id becomes the session profile index, the game login
		/// starts, and both interfaces are disabled until WaitConnection re-enables them on a
		/// connection error. The remember flags then decide what PlayerPrefs keeps.
		/// </summary>
		public void PerformLogin ()
		{
			if ( this.CheckConfigError () )
			{
				return;
			}
			Game.Instance.ClientMode = ClientMode2.Online;
			NetworkSession.Instance ().IsLoggedIn ( false );
			string text = this.loginDialog.GetUserName ();
			string text2 = this.loginDialog.GetPassword ();
			if ( PlatformObject.GetInstance ().GetChannelType () != Gameplay.ChannelType.Inner )
			{
				if ( PlatformObject.GetInstance ().GetLoginType () == PlatformObject.LoginType.Unknown )
				{
					PlatformObject.GetInstance ().Login ();
					Debug.Log ( "Clicked Login, But platform not login, so we wait" + this.GetSelectedServer () );
					return;
				}
				text = PlatformObject.GetInstance ().GetUserAccount ().AccountName;
				text2 = PlatformObject.GetInstance ().GetUserAccount ().SessionToken;
			}
			Debug.Log ( "Clicked Login, CurrentServer:" + this.GetSelectedServer () );
			if ( this.GetSelectedServer () >= 0 )
			{
				// selectedServer indexes the address list, while the port lookup below searches by
				// sub-server id.
				Metadata.ServerAddress serverAddress = ServerList2.GetServerAddresses () [this.GetSelectedServer ()];
				NetworkSession.Instance ().ProfileIndex ( this.selectedSubServer );
				int num = this.GetServerPort ( serverAddress );
				// -1 means no sub-server in the zone config carries this id; the value is only
				// logged here.
				if ( num == -1 )
				{
					DebugLog.LogError ( "config error on login!!.." , new object[0] );
				}
				Metadata.LoginString current = Metadata.Config.Item<Metadata.LoginString> ();
				if ( current != null )
				{
					WaitingHintPage.GetInstance ().ShowHint ( current.gameWaitingLogin );
				}
				Game.Instance.Login ( text , text2 , serverAddress.hostName , num );
				this.loginDialog.SetInterfaceEnable ( false );
				this.loginMenu.EnableInterface ( false );
				// WaitConnection is started only when the login strings exist.
				if ( current != null )
				{
					Game.StartCoroutine ( this.WaitConnection () );
				}
			}
			else
			{
				Debug.Log ( "Server not selected, error!" );
				return;
			}
			// A user name is kept only when remembering is on and the name is non-empty. Otherwise
			// the saved name is overwritten with an empty string, so an unchecked box also forgets
			// an earlier name.
			if ( this.loginDialog.GetRememberUser () && !string.IsNullOrEmpty ( text ) )
			{
				PlayerPrefs.SetString ( "User Name" , text );
			}
			else
			{
				PlayerPrefs.SetString ( "User Name" , string.Empty );
			}
			Debug.Log ( "1" );
			HostPlayerData.Current.SetCurrentUserId ( string.IsNullOrEmpty ( text ) ? string.Empty : text );
			Debug.Log ( "1" );
			// Unlike the name, the password is stored even when it is empty, as long as
			// remembering is on.
			if ( this.loginDialog.GetRememberPassword () )
			{
				PlayerPrefs.SetString ( "Password" , text2 );
			}
			else
			{
				PlayerPrefs.SetString ( "Password" , string.Empty );
			}
			Debug.Log ( "1" );
			// The saved port is the address entry's configured port, not the randomly picked
			// sub-server port passed to Game.Instance.Login above.
			LoginController.SetSavedServerName ( ServerList2.GetServerAddresses () [this.GetSelectedServer ()].hostName );
			Debug.Log ( "1" );
			LoginController.SetSavedServerPort ( ServerList2.GetServerAddresses () [this.GetSelectedServer ()].port );
			LoginController.SetSavedSubServer ( this.GetSelectedSubServer () );
			Debug.Log ( "1" );
		}
		/// <summary>
		/// The outputs are reset to empty and 0 first, so every false return leaves them that way.
		/// The method fails when the id has no index, when the address has no host name, or when no
		/// sub-server config carries the id.
		/// </summary>
		public static bool TryGetServerAddress ( int serverId , out string hostName , out int port )
		{
			hostName = string.Empty;
			port = 0;
			int num = ServerList2.GetServerIndex ( serverId );
			if ( num < 0 )
			{
				return false;
			}
			Metadata.ServerAddress serverAddress = ServerList2.GetServerAddresses () [num];
			if ( string.IsNullOrEmpty ( serverAddress.hostName ) )
			{
				return false;
			}
			hostName = serverAddress.hostName;
			port = LoginController.GetServerPort ( serverAddress , serverId );
			if ( port == -1 )
			{
				DebugLog.LogError ( "config error on login!!.." , new object[0] );
				return false;
			}
			return true;
		}
		/// <summary>
		/// Checks once per frame until ActiveIO reports either an error or a success. Only the
		/// error path acts: it restarts the hint routine, re-enables the controls that PerformLogin
		/// disabled, and shows the no-network popup.
		/// </summary>
		private IEnumerator WaitConnection ()
		{
			while ( !ActiveIO.ConnectError && !ActiveIO.ConnectSuccess )
			{
				yield return null;
			}
			if ( ActiveIO.ConnectError )
			{
				if ( WaitingHintPage.GetInstance () != null )
				{
					WaitingHintPage.GetInstance ().StartRoutine ();
				}
				if ( this.loginDialog != null )
				{
					this.loginDialog.SetInterfaceEnable ( true );
				}
				if ( this.loginMenu != null )
				{
					this.loginMenu.EnableInterface ( true );
				}
				Metadata.LoginString config = Metadata.Config.Item<Metadata.LoginString> ();
				SysMessageController.Popup ( config.noNetworkHint );
			}
			yield break;
		}
		private int GetServerPort ( Metadata.ServerAddress serverAddress )
		{
			return LoginController.GetServerPort ( serverAddress , this.selectedSubServer );
		}
		/// <summary>
		/// Scans every zone's sub-servers and stops at the first one whose serverid matches.
		/// Random.Range with int bounds excludes the maximum, so with three ports the index is 0, 1
		/// or 2, and repeated logins may use different ports. Returns -1 when no sub-server
		/// matches.
		/// </summary>
		private static int GetServerPort ( Metadata.ServerAddress ip , int serverid )
		{
			Metadata.ServerListConfig current = Metadata.Config.Item<Metadata.ServerListConfig> ();
			for ( int i = 0 ; i != current.zones.Length ; i++ )
			{
				int num = current.zones [i].subServers.Length;
				for ( int j = 0 ; j != num ; j++ )
				{
					Metadata.ServerListConfig.SubServerConfig subServerConfig = current.zones [i].subServers [j];
					if ( subServerConfig.serverid == serverid )
					{
						int num3 = UnityEngine.Random.Range ( 0 , subServerConfig.ports.Length );
						return subServerConfig.ports [num3];
					}
				}
			}
			return -1;
		}
		public static void StartLoginCoroutine ()
		{
			// OnPlatformLogin calls this again after a deferred platform login.
			Game.StartCoroutine ( LoginController.AutoLogin () );
		}
		/// <summary>
		/// Starts from the session's stored account and token. On non-Inner channels without a
		/// platform login, it requests one only while waitingPlatformLogin is unset and then ends;
		/// OnPlatformLogin restarts it later. The server comes from the session profile index, and
		/// if that id cannot be resolved no login is attempted.
		/// </summary>
		private static IEnumerator AutoLogin ()
		{
			string userName = NetworkSession.Instance ().Account ();
			string password = NetworkSession.Instance ().Token ();
			Game.Instance.NetworkState = NetworkState.Onine;
			if ( PlatformObject.GetInstance ().GetChannelType () != Gameplay.ChannelType.Inner )
			{
				if ( PlatformObject.GetInstance ().GetLoginType () == PlatformObject.LoginType.Unknown )
				{
					if ( !waitingPlatformLogin )
					{
						waitingPlatformLogin = true;
						PlatformObject.GetInstance ().Login ();
					}
					yield break;
				}
				userName = PlatformObject.GetInstance ().GetUserAccount ().AccountName;
				password = PlatformObject.GetInstance ().GetUserAccount ().SessionToken;
			}
			int curServer = NetworkSession.Instance ().ProfileIndex ();
			string hostName;
			int port;
			if ( LoginController.TryGetServerAddress ( curServer , out hostName , out port ) )
			{
				Game.Instance.Login ( userName , password , hostName , port );
			}
			yield break;
		}
		public void SetOfflineCallback ()
		{
			PopupMessage popup = SysMessageController.Popup ( Metadata.Config.Item<Metadata.CommonString> ().switch_to_offline , PopupMessage.MessageBoxStyle.Confirm );
			// Closing the popup counts as cancel; only OK switches to offline mode.
			popup.CancelOnClose = true;
			popup.OnOk = new PopupMessage.MessageCallback ( LoginController.OnSwitchToOffline );
		}
		/// <summary>
		/// serverId here is the address-list index passed by SetSelectedSubServer. It becomes
		/// selectedServer and also tells the server list which sub-servers to show.
		/// </summary>
		public void OnServerChanged ( int serverId )
		{
			this.selectedServer = serverId;
			if ( this.loginDialog != null )
			{
				this.loginDialog.RefreshServer ();
			}
			if ( this.loginMenu != null )
			{
				this.loginMenu.RefreshServer ();
			}
			if ( this.serverSelectDialog != null )
			{
				this.serverSelectDialog.RefreshSubserverList ( serverId );
			}
		}
		public void SetSelectedSubServer ( int n )
		{
			// An unknown id falls back to the first listed id. For example, a saved id of 0 with
			// the list holding only 3 and 5 becomes 3, and selectedServer becomes the index of id
			// 3.
			if ( !ServerList2.ContainsServerId ( n ) )
			{
				n = ServerList2.GetFirstServerId ();
			}
			Debug.Log ( "Default subserver:" + n );
			this.selectedSubServer = n;
			this.OnServerChanged ( ServerList2.GetServerIndex ( this.selectedSubServer ) );
			if ( this.loginDialog != null )
			{
				this.loginDialog.RefreshServer ();
			}
			if ( this.loginMenu != null )
			{
				this.loginMenu.RefreshServer ();
			}
		}
		public int GetSelectedServer ()
		{
			return this.selectedServer;
		}
		public int GetSelectedSubServer ()
		{
			return this.selectedSubServer;
		}
		/// <summary>
		/// Saved values live in PlayerPrefs under fixed keys. Missing keys read as an empty name,
		/// port 0 and sub-server 0.
		/// </summary>
		public static string GetSavedServerName ()
		{
			return PlayerPrefs.GetString ( "ServerName" , string.Empty );
		}
		public static void SetSavedServerName ( string text )
		{
			PlayerPrefs.SetString ( "ServerName" , text );
		}
		public static int GetSavedServerPort ()
		{
			return PlayerPrefs.GetInt ( "ServerPort" , 0 );
		}
		public static void SetSavedServerPort ( int n )
		{
			PlayerPrefs.SetInt ( "ServerPort" , n );
		}
		public static int GetSavedSubServer ()
		{
			return PlayerPrefs.GetInt ( "SubServer" , 0 );
		}
		public static void SetSavedSubServer ( int n )
		{
			PlayerPrefs.SetInt ( "SubServer" , n );
		}
		public void SetLoginEnabled ( bool value )
		{
			if ( this.loginMenu != null )
			{
				this.loginMenu.SetLoginEnable ( value );
			}
		}
		/// <summary>
		/// Runs once the login root UI is available. It applies whatever state SetLoginState last
		/// stored, then the account text.
		/// </summary>
		private void OnLoginRootLoaded ( Component component )
		{
			this.ApplyLoginState ( this.loginState );
			this.RefreshUserName ();
		}
		private static void OnSwitchToOffline ( MessageContext context )
		{
			// Both the network state and the client mode are switched before the login call, which
			// gets empty credentials, an empty host and port 0.
			Game.Instance.NetworkState = NetworkState.Offline;
			Game.Instance.ClientMode = ClientMode2.Offline;
			Game.Instance.Login ( string.Empty , string.Empty , string.Empty , 0 );
		}
		/// <summary>
		/// When the platform is ready, only Login is handled differently; Menu and Platform both
		/// show the platform panels.
		/// </summary>
		public enum LoginState : int
		{
			Menu = 0,
			Platform = 1,
			Login = 2,
		}
	}
	/// <summary>
	/// Base for lottery screens. The template describes the ticket item, selectedPosition remembers
	/// the bag slot last used, and pendingPosition holds the last position reported through
	/// OnPositionChanged. Subclasses react through OnTemplateChanged and OnPositionUpdated.
	/// </summary>
	public class LotteryController : ControllerBase
	{
		private Metadata.LotteryTemplate template;
		private int selectedPosition;
		private int pendingPosition;
		public LotteryController ( string s ) : base ( s )
		{
		}
		public override IEnumerator CreateRoutine ()
		{
			return null;
		}
		public void OpenLottery ( Metadata.LotteryTemplate lt )
		{
			// The template is set and this controller becomes the current displayer before the
			// hook runs, so position reports for it are accepted from then on.
			this.SetTemplate ( lt );
			LotteryDisplay.SetCurrentDisplayer ( this );
			this.OnTemplateChanged ( lt );
		}
		public void OnPositionChanged ( int n )
		{
			// Only the controller registered as current displayer records the reported position
			// and forwards it.
			if ( this == LotteryDisplay.GetCurrentDisplayer () )
			{
				this.SetPendingPosition ( n );
				this.OnPositionUpdated ( n );
			}
		}
		public Metadata.LotteryTemplate StartRoutine ()
		{
			// Returns the template, which is null before OpenLottery.
			return this.template;
		}
		protected void SetTemplate ( Metadata.LotteryTemplate value )
		{
			this.template = value;
		}
		public int Name ()
		{
			return this.selectedPosition;
		}
		public void SetSelectedPosition ( int value )
		{
			this.selectedPosition = value;
		}
		/// <summary>
		/// True when there is no template or when the bag holds no item with the template id; a
		/// single matching item makes it false.
		/// </summary>
		public bool IsReady ()
		{
			if ( this.StartRoutine () == null )
			{
				return true;
			}
			IEnumerator<IvtrItem> enumerator = GameSingleton.GetZeroTypeBagItems ().GetBagItemsById ( this.StartRoutine ().id ).GetEnumerator ();
			if ( enumerator.MoveNext () )
			{
				return false;
			}
			return true;
		}
		public int GetTicketCount ()
		{
			if ( this.StartRoutine () == null )
			{
				return 0;
			}
			return GameSingleton.GetZeroTypeBagItems ().CountAvailableById ( this.StartRoutine ().id );
		}
		public int GetPendingPosition ()
		{
			return this.pendingPosition;
		}
		protected void SetPendingPosition ( int value )
		{
			this.pendingPosition = value;
		}
		/// <summary>
		/// Prefers the remembered slot when it is above 0 and still holds a positive count of the
		/// template's item. Otherwise the first bag item with that id is used and its slot is
		/// remembered. For example, if remembered slot 5 is now empty and the first match is at
		/// slot 9, slot 9 is sent and stored. Returns false without sending when there is no
		/// template or no matching item.
		/// </summary>
		protected bool UseTicketItem ()
		{
			int num = -1;
			if ( this.StartRoutine () != null )
			{
				if ( this.Name () > 0 && GameSingleton.GetZeroTypeBagItems ().GetItemAt ( this.Name () ) != null && GameSingleton.GetZeroTypeBagItems ().GetItemAt ( this.Name () ).ID == this.StartRoutine ().id && GameSingleton.GetZeroTypeBagItems ().GetItemAt ( this.Name () ).Count > 0 )
				{
					num = this.Name ();
				}
				else
				{
					foreach ( IvtrItem current in GameSingleton.GetZeroTypeBagItems ().GetBagItemsById ( this.StartRoutine ().id ) )
					{
						num = current.PosInInventory;
						this.SetSelectedPosition ( num );
						break;
					}
				}
			}
			if ( num != -1 )
			{
				LANRAREL.ItemUse itemUse = new LANRAREL.ItemUse ();
				itemUse.pos = num;
				ProtocolSender.SendCommand ( itemUse );
				return true;
			}
			return false;
		}
		protected void ConfirmPurchase ()
		{
			// Only with a template: the confirm popup joins a stored error message with the shop's
			// buy hint formatted with the template name. Confirming opens fast buy for the
			// template id.
			if ( this.StartRoutine () != null )
			{
				PopupMessage popup = SysMessageController.Popup ( ErrorMessages.Instance ().GetErrorMessage ( 1210 ) + "\n" + string.Format ( Metadata.Config.Item<Metadata.ShopWords> ().confirm_buy_hint , this.StartRoutine ().name ) , PopupMessage.MessageBoxStyle.Confirm );
				popup.OnConfirm = new PopupMessage.MessageCallback ( this.OnConfirmBuy );
			}
		}
		protected virtual void OnTemplateChanged ( Metadata.LotteryTemplate lt )
		{
		}
		protected virtual void OnPositionUpdated ( int n )
		{
		}
		private void OnConfirmBuy ( MessageContext context )
		{
			FastBuyController.OpenFastBuy ( this.StartRoutine ().id );
		}
	}
	/// <summary>
	/// Adds a slot-machine dialog. A single spin uses one ticket, and batch mode uses up to 20 in
	/// sequence. Each reported position lowers pendingCount and keeps the smallest position seen.
	/// When the count reaches zero, three reel values are built from that position and the roll
	/// ends.
	/// </summary>
	public class TigerLotteryController : LotteryController
	{
		/// <summary>
		/// Entry i serves best position i + 1. Its positions and tier are passed unchanged to
		/// ShuffleHelper.Shuffle.
		/// </summary>
		private class TigerReelConfig
		{
			public int[] positions;
			public int tier;
		}
		private TigerReelConfig[] reelConfigs = new TigerReelConfig[]
		{
			new TigerReelConfig
			{
				positions = new int[]
				{
					0
				},
				tier = 3
			},
			new TigerReelConfig
			{
				positions = new int[]
				{
					1,
					2,
					3,
					4
				},
				tier = 3
			},
			new TigerReelConfig
			{
				positions = new int[]
				{
					0
				},
				tier = 2
			},
			new TigerReelConfig
			{
				positions = new int[]
				{
					1,
					2,
					3,
					4
				},
				tier = 2
			}
		};
		/// <summary>
		/// Results still expected in the current roll. Outside a batch it is 0, so in single mode
		/// the first result takes it to -1 and ends the roll at once.
		/// </summary>
		private int pendingCount;
		/// <summary>
		/// The smallest position reported in the current roll. The start value 100 is above the
		/// four reelConfigs, so if no smaller value arrives the roll ends through the default
		/// shuffle. It is reset to 100 after each roll.
		/// </summary>
		private int bestPosition = 100;
		private bool batchMode;
		private bool stopOnHit;
		private UITigerLotteryDlg lotteryDialog;
		public TigerLotteryController ( string s ) : base ( s )
		{
			// Commands 4005 and 4006 both refresh the ticket count while the dialog is open, and
			// the handler returns false.
			MessageBus.Register ( s , 4005 , 3000 , new MessageBus.CommandHandler ( this.OnItemCountChanged ) );
			MessageBus.Register ( s , 4006 , 3000 , new MessageBus.CommandHandler ( this.OnItemCountChanged ) );
		}
		private bool OnItemCountChanged ( Command command )
		{
			if ( this.lotteryDialog != null && this.lotteryDialog.IsShow () )
			{
				// base.GetTicketCount gives the bag count; this class's own GetTicketCount returns
				// whether the dialog is shown.
				this.lotteryDialog.RefreshLotteryNumber ( base.GetTicketCount () );
			}
			return false;
		}
		public void SetLotteryDialog ( UITigerLotteryDlg dlg )
		{
			this.lotteryDialog = dlg;
		}
		public override IEnumerator CreateRoutine ()
		{
			return DialogManager.Instance ().EnsureUI ( typeof ( UITigerLotteryDlg ) );
		}
		public void SetBatchMode ( bool value )
		{
			this.batchMode = value;
		}
		public void SetStopOnHit ( bool value )
		{
			this.stopOnHit = value;
		}
		private void ApplyCheckState ()
		{
			if ( this.lotteryDialog != null )
			{
				this.lotteryDialog.SetCheck ( this.stopOnHit , this.batchMode );
			}
		}
		/// <summary>
		/// Spins when base.IsReady is false, which means at least one ticket exists, and a dialog
		/// is set. In every other case it offers a purchase.
		/// </summary>
		public void Name ()
		{
			if ( !base.IsReady () && this.lotteryDialog != null )
			{
				this.lotteryDialog.StartRoll ();
			}
			else
			{
				this.ConfirmPurchase ();
			}
		}
		/// <summary>
		/// GetPendingPosition returns batchMode here. In batch mode, pendingCount is capped at 20
		/// and at the number of bag positions for the template, so 7 tickets give 7 uses. The items
		/// are then used one by one on a coroutine hosted by the dialog. Otherwise one ticket is
		/// used.
		/// </summary>
		public void IsReady ()
		{
			if ( this.GetPendingPosition () )
			{
				this.pendingCount = 20;
				ArrayList arrayList = LotteryDisplay.GetInventoryPositions ( base.StartRoutine ().id );
				if ( arrayList.Count < this.pendingCount )
				{
					this.pendingCount = arrayList.Count;
				}
				Debug.Log ( "Send batch lottery number:" + this.pendingCount );
				this.lotteryDialog.StartCoroutine ( this.UseItemsInBatch ( arrayList , 0 , this.pendingCount ) );
			}
			else
			{
				base.UseTicketItem ();
			}
		}
		/// <summary>
		/// Waits one frame, sends a single item use for posArray[index], then schedules itself for
		/// the next index through StartCoroutineTimeout until allCount uses are sent.
		/// </summary>
		private IEnumerator UseItemsInBatch ( ArrayList posArray , int index , int allCount )
		{
			yield return null;
			LANRAREL.ItemUse itemUse = new LANRAREL.ItemUse ();
			itemUse.pos = ( int ) posArray [index];
			ProtocolSender.SendCommand ( itemUse );
			index++;
			if ( index < allCount )
			{
				Game.StartCoroutineTimeout ( this.UseItemsInBatch ( posArray , index , allCount ) , 40f );
			}
		}
		/// <summary>
		/// For example, a batch of 3 reporting 4, 2 and 7 leaves bestPosition at 2. reelConfigs[1]
		/// is then used with tier 3, so Shuffle gets 3 - 3 + 1 = 1 as its second argument. Any best
		/// position above 4 uses Shuffle with 3, 3 and the icon count only. The pending position
		/// stored is the best so far, not n, and the ticket count is refreshed after every result.
		/// </summary>
		protected override void OnPositionUpdated ( int n )
		{
			if ( this.lotteryDialog == null )
			{
				return;
			}
			this.pendingCount--;
			if ( n < this.bestPosition )
			{
				this.bestPosition = n;
			}
			this.SetPendingPosition ( this.bestPosition );
			if ( this.pendingCount <= 0 )
			{
				int[] array = new int[3];
				if ( this.reelConfigs.Length >= this.bestPosition )
				{
					TigerReelConfig config = this.reelConfigs [this.bestPosition - 1];
					ShuffleHelper.Shuffle ( array , 3 - config.tier + 1 , 3 , base.StartRoutine ().element_icons.Length , config.positions );
				}
				else
				{
					ShuffleHelper.Shuffle ( array , 3 , 3 , base.StartRoutine ().element_icons.Length );
				}
				this.lotteryDialog.EndRoll ( array );
				this.bestPosition = 100;
				this.pendingCount = 0;
			}
			this.lotteryDialog.RefreshLotteryNumber ( base.GetTicketCount () );
		}
		protected override void OnTemplateChanged ( Metadata.LotteryTemplate lt )
		{
			// The callback uses the lotteryDialog field rather than the loaded component, so
			// SetLotteryDialog must have run by then. It opens the dialog modally, then sets the
			// icons, the ticket count and the award text for the template.
			DialogManager.Instance ().GetUI ( typeof ( UITigerLotteryDlg ) , delegate ( Component obj )
			{
				this.lotteryDialog.DoModal ();
				this.lotteryDialog.SetIcon ( lt.element_icons );
				this.lotteryDialog.RefreshLotteryNumber ( base.GetTicketCount () );
				this.lotteryDialog.SetAwardDescribe ( LotteryDisplay.DescribeTemplateAwards ( lt.id ) );
			} );
		}
		/// <summary>
		/// Returns dialog visibility under the same name as the base count; callers in this class
		/// use base.GetTicketCount for the number.
		/// </summary>
		public bool GetTicketCount ()
		{
			return this.lotteryDialog != null && this.lotteryDialog.IsShow ();
		}
		/// <summary>
		/// Returns batchMode, which IsReady uses to choose batch use.
		/// </summary>
		public bool GetPendingPosition ()
		{
			return this.batchMode;
		}
		public bool UseTicketItem ()
		{
			return this.stopOnHit;
		}
	}
}
