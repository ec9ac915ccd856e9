/*
 * Routes each incoming network protocol to a handler chosen by its numeric type, and drives login,
 * role selection, world entry and reconnection on top of the shared link client. The constructor
 * fills a dictionary from type number to handler. DispatchProtocol looks the type up, runs the
 * handler, logs a FAILED result and then publishes the protocol on the message bus. Most handlers
 * cast the protocol to its concrete class, show a popup when retcode is non-zero, and pass the
 * data on to a manager, the local player or an open UI controller. The handshake handlers share
 * _nonceKey and _response, so a challenge must be handled before key exchange and disconnect key
 * exchange. Login state (_isLoggedIn, _roleId, _roleInfo) is written by the role list, create role
 * and enter world replies and read by the reconnect routine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Gameplay
{
	using UnityEngine;
	using LANRAREL;
	using LANRAREL.Common;
	using LANRAREL.Common.Security;
	using LANRAREL.IO;
	using LANRAREL.Rpcdata;
	using Metadata;
	using DanceGame;
	using Activities;
	using ActivityControllers;
	using ListItems;
	using App.Layout;

	/// <summary>
	/// Every construction overwrites the static instance returned by GetInstance, so other code
	/// reaches whichever SessionController was built last.
	/// </summary>
	internal class SessionController
	{
		/// <summary>
		/// OnGuestAnnounce writes the guest identity to PlayerPrefs under the same literal instead
		/// of this constant, so the two must be changed together.
		/// </summary>
		public const string GuestIdentityKey = "pw_wendance_guest_identity";
		public const int SuccessCode = 0;
		/// <summary>
		/// These are public delegate fields rather than events, so any holder can replace or clear
		/// all subscribers with one assignment. Each handler checks the field for null before
		/// invoking it.
		/// </summary>
		public FactionCreatedHandler OnFactionCreated;
		public FactionInfoHandler OnFactionInfoReceived;
		public FactionListHandler OnFactionListReceived;
		public FactionExchangeHandler OnFactionExchanged;
		public RoleFactionExchangeHandler OnRoleFactionExchanged;
		public FactionLeftHandler OnFactionLeft;
		public FactionDismissedHandler OnFactionDismissed;
		public FactionJoinedHandler OnFactionJoined;
		public RoomLogicIdHandler OnRoomLogicIdReceived;
		public RoomTopicHandler OnRoomTopicReceived;
		public RoomBriefHandler OnRoomBriefReceived;
		public InviteRoleListHandler OnInviteRoleListReceived;
		private Octets _securityKey;
		/// <summary>
		/// Per-login key returned by the platform object in OnChallenge. It is the HMAC key for
		/// both OnKeyExchange and OnDisconnectKeyExchange, so those replies need a challenge
		/// handled earlier in the session.
		/// </summary>
		private Octets _nonceKey;
		/// <summary>
		/// HMAC of the login challenge nonce, built in ComputeChallengeResponse. On a reconnect it
		/// becomes the key for the DisconnectResponse HMAC, so it must outlive the first handshake.
		/// </summary>
		private Octets _response;
		/// <summary>
		/// Number of RunCloseSessionRoutine coroutines still running. OnClientCloseSession starts a
		/// new one only while this is zero.
		/// </summary>
		private int _closeSessionRoutineCount;
		/// <summary>
		/// Holds the selected role's id. It is -1 after a role is deleted or ClearRoleSelection
		/// runs, and the role list reply sends a select request only when it is above zero.
		/// </summary>
		private long _roleId;
		/// <summary>
		/// Becomes true at the end of OnEnterWorldRe and false in MarkLoggedOut. OnChallenge uses
		/// it to choose between a fresh login and a reconnect reply, and CanReconnect requires it.
		/// </summary>
		private bool _isLoggedIn;
		private GRoleInfo _roleInfo;
		private string _userId;
		/// <summary>
		/// Backing field for GetIsGuest and SetIsGuest.
		/// </summary>
		private bool _bGuideLaunched;
		/// <summary>
		/// Backing field for GetRoleCreateTime. It is filled from the role's create_time in the
		/// role list and create role replies.
		/// </summary>
		private DateTime _serverTimeLastLogin;
		/// <summary>
		/// Backing field for GetIsSelectingRole and SetIsSelectingRole.
		/// </summary>
		private bool _isMigratedAccount;
		private static SessionController _instance;
		/// <summary>
		/// The kick popup callbacks are static and created on first use in OnErrorInfo, then reused
		/// by every later kick popup.
		/// </summary>
		private static PopupMessage.MessageCallback _kickConfirmCallback;
		private static PopupMessage.MessageCallback _kickCancelCallback;
		/// <summary>
		/// Every outgoing handshake reply and security setting goes through this link client
		/// instance. Its Status and LinkCloseCode drive the reconnect decisions.
		/// </summary>
		private readonly GLinkClient _glink = GLinkClient.GetInstance();
		/// <summary>
		/// Receives the commands decoded from type 34 game data in OnGameDataSend. Its result
		/// becomes the dispatcher's result.
		/// </summary>
		private readonly CommandDispatcher _game = new CommandDispatcher();
		/// <summary>
		/// Maps a protocol type number to its handler. Dictionary.Add throws on a duplicate key, so
		/// registering one number twice in the constructor makes construction fail.
		/// </summary>
		private readonly Dictionary<int, ProtocolHandler> _protocolProcessorMapping = new Dictionary<int, ProtocolHandler>();
		/// <summary>
		/// Private multicast event. RegisterRoleReadyCallback appends to it and NotifyRoleReady
		/// fires it after a successful PlayerGoodRequire_Re.
		/// </summary>
		private event RoleReadyHandler _roleReady;

		public SessionController()
		{
			// The instance is published before the table is filled, so GetInstance already returns
			// this object while the constructor is still running.
			SessionController.SetInstance(this);
			// Type 34 carries game command data. DispatchProtocol never logs a failure for this
			// type, even when decoding fails.
			this._protocolProcessorMapping.Add(34, this.OnGameDataSend);
			// Types 1, 2 and 4 form the account handshake: the challenge, then key exchange, then
			// online announce, which requests the role list.
			this._protocolProcessorMapping.Add(1, this.OnChallenge);
			this._protocolProcessorMapping.Add(2, this.OnKeyExchange);
			this._protocolProcessorMapping.Add(4, this.OnOnlineAnnounce);
			this._protocolProcessorMapping.Add(551, this.OnMatrixChallenge);
			this._protocolProcessorMapping.Add(200110, this.OnZentanixAccessTokenNotify);
			this._protocolProcessorMapping.Add(83, this.OnRoleListRe);
			this._protocolProcessorMapping.Add(37, this.OnLineList);
			this._protocolProcessorMapping.Add(554, this.OnPasswordOutdated);
			this._protocolProcessorMapping.Add(5, this.OnErrorInfo);
			this._protocolProcessorMapping.Add(85, this.OnCreateRoleRe);
			this._protocolProcessorMapping.Add(71, this.OnSelectRoleRe);
			this._protocolProcessorMapping.Add(90, this.OnKeepAlive);
			this._protocolProcessorMapping.Add(87, this.OnDeleteRoleRe);
			this._protocolProcessorMapping.Add(144, this.OnEnterWorldRe);
			// Guest logins use their own key exchange and announce types instead of 2 and 4.
			this._protocolProcessorMapping.Add(13, this.OnGuestKeyExchange);
			this._protocolProcessorMapping.Add(17, this.OnGuestAnnounce);
			this._protocolProcessorMapping.Add(182, this.OnQueryPlayerInfo);
			this._protocolProcessorMapping.Add(10007, this.OnCoupleProtocolD);
			this._protocolProcessorMapping.Add(20, this.OnMigrateGuestRe);
			this._protocolProcessorMapping.Add(1402, this.OnGetRoomListRe);
			this._protocolProcessorMapping.Add(201, this.OnGetServerTimeRe);
			this._protocolProcessorMapping.Add(1601, this.OnRoomInviteRe);
			this._protocolProcessorMapping.Add(1062, this.OnRoomInviteRequest);
			this._protocolProcessorMapping.Add(1067, this.OnInvitationRequest);
			this._protocolProcessorMapping.Add(1066, this.OnInvitationPostRe);
			this._protocolProcessorMapping.Add(1208, this.OnMailProtocol1208);
			this._protocolProcessorMapping.Add(1201, this.OnMailProtocol1201);
			this._protocolProcessorMapping.Add(1210, this.OnMailProtocol1210);
			this._protocolProcessorMapping.Add(1202, this.OnMailProtocol1202);
			this._protocolProcessorMapping.Add(1204, this.OnMailProtocol1204);
			this._protocolProcessorMapping.Add(1216, this.OnMailProtocol1216);
			this._protocolProcessorMapping.Add(1406, this.OnGetRoomIdByLogicIdRe);
			this._protocolProcessorMapping.Add(1408, this.OnGetRoomLogicIdByIdRe);
			this._protocolProcessorMapping.Add(315, this.OnFriendProtocol315);
			this._protocolProcessorMapping.Add(332, this.OnFriendProtocol332);
			this._protocolProcessorMapping.Add(330, this.OnFriendProtocol330);
			this._protocolProcessorMapping.Add(347, this.OnFriendProtocol347);
			this._protocolProcessorMapping.Add(350, this.OnFriendProtocol350);
			this._protocolProcessorMapping.Add(352, this.OnFriendProtocol352);
			this._protocolProcessorMapping.Add(354, this.OnFriendProtocol354);
			this._protocolProcessorMapping.Add(336, this.OnFriendProtocol336);
			this._protocolProcessorMapping.Add(186, this.OnFriendProtocol186);
			this._protocolProcessorMapping.Add(312, this.OnFriendProtocol312);
			this._protocolProcessorMapping.Add(319, this.OnFriendProtocol319);
			this._protocolProcessorMapping.Add(326, this.OnFriendProtocol326);
			this._protocolProcessorMapping.Add(328, this.OnFriendProtocol328);
			this._protocolProcessorMapping.Add(313, this.OnFriendProtocol313);
			this._protocolProcessorMapping.Add(317, this.OnFriendProtocol317);
			this._protocolProcessorMapping.Add(320, this.OnFriendProtocol320);
			this._protocolProcessorMapping.Add(557, this.OnSendAddictionControl);
			this._protocolProcessorMapping.Add(340, this.OnFriendProtocol340);
			this._protocolProcessorMapping.Add(341, this.OnFriendProtocol341);
			this._protocolProcessorMapping.Add(342, this.OnFriendProtocol342);
			this._protocolProcessorMapping.Add(4202, this.OnFactionCreateRe);
			this._protocolProcessorMapping.Add(4234, this.OnFactionAbdicateRe);
			this._protocolProcessorMapping.Add(4220, this.OnFactionAnnounceRe);
			this._protocolProcessorMapping.Add(4210, this.OnFactionApplyRe);
			this._protocolProcessorMapping.Add(4211, this.OnFactionApplyNotify);
			this._protocolProcessorMapping.Add(4222, this.OnFactionAppointRe);
			this._protocolProcessorMapping.Add(4224, this.OnFactionDismissRe);
			this._protocolProcessorMapping.Add(4228, this.OnFactionExRe);
			this._protocolProcessorMapping.Add(4214, this.OnFactionExpelRe);
			this._protocolProcessorMapping.Add(4204, this.OnFactionInfoRe);
			this._protocolProcessorMapping.Add(4206, this.OnFactionInviteRe);
			this._protocolProcessorMapping.Add(4207, this.OnFactionInviteNotify);
			this._protocolProcessorMapping.Add(4212, this.OnFactionJoinNotify);
			this._protocolProcessorMapping.Add(4216, this.OnFactionLeaveRe);
			this._protocolProcessorMapping.Add(4226, this.OnFactionListRe);
			this._protocolProcessorMapping.Add(4235, this.OnFactionMasterUpdateNotify);
			this._protocolProcessorMapping.Add(4232, this.OnFactionQueryRe);
			this._protocolProcessorMapping.Add(4218, this.OnFactionUpgradeRe);
			this._protocolProcessorMapping.Add(4248, this.OnFactionTopRankAwardRe);
			this._protocolProcessorMapping.Add(4244, this.OnFactionRecommendRe);
			this._protocolProcessorMapping.Add(4238, this.OnFactionSignInRe);
			this._protocolProcessorMapping.Add(4245, this.OnFactionNotify4245);
			this._protocolProcessorMapping.Add(4250, this.OnFactionApplyDenyNotify);
			this._protocolProcessorMapping.Add(4296, this.OnGetFactionFormerNameRe);
			this._protocolProcessorMapping.Add(4239, this.OnFactionContributeNotify);
			this._protocolProcessorMapping.Add(4294, this.OnBroadCastFactionModifyName);
			this._protocolProcessorMapping.Add(4298, this.OnBroadCastFactionModifyTitleName);
			this._protocolProcessorMapping.Add(4230, this.OnRoleFactionExRe);
			this._protocolProcessorMapping.Add(151, this.OnChatProtocol151);
			this._protocolProcessorMapping.Add(148, this.OnChatProtocol148);
			this._protocolProcessorMapping.Add(154, this.OnChatProtocol154);
			this._protocolProcessorMapping.Add(157, this.OnChatProtocol157);
			this._protocolProcessorMapping.Add(160, this.OnChatProtocol160);
			this._protocolProcessorMapping.Add(150, this.OnMessagePostRoomRe);
			this._protocolProcessorMapping.Add(147, this.OnMessagePostChatRe);
			this._protocolProcessorMapping.Add(153, this.OnMessagePostSmallSpeakerRe);
			this._protocolProcessorMapping.Add(156, this.OnMessagePostHugeSpeakerRe);
			this._protocolProcessorMapping.Add(159, this.OnMessagePostFactionRe);
			this._protocolProcessorMapping.Add(161, this.OnMessageRecvSystem);
			this._protocolProcessorMapping.Add(188, this.OnNameQueryProtocol);
			this._protocolProcessorMapping.Add(184, this.OnIdQueryProtocol);
			this._protocolProcessorMapping.Add(4405, this.OnPVPPKNotify);
			this._protocolProcessorMapping.Add(4407, this.OnPVPOperationRe);
			this._protocolProcessorMapping.Add(4413, this.OnPVPGetRankTableRe);
			this._protocolProcessorMapping.Add(4414, this.OnPVPHallRankNotify);
			this._protocolProcessorMapping.Add(4416, this.OnPVPPKResult);
			this._protocolProcessorMapping.Add(190, this.OnPlayerGoodRequireRe);
			this._protocolProcessorMapping.Add(191, this.OnPlayerGoodRequireListRe);
			this._protocolProcessorMapping.Add(4419, this.OnPVPBRQuinellaNotify);
			this._protocolProcessorMapping.Add(4421, this.OnPVPBRAeraOpenNotify);
			this._protocolProcessorMapping.Add(4422, this.OnPVPBRAeraCloseNotify);
			this._protocolProcessorMapping.Add(4420, this.OnPVPBRAeraFinalRewardNotify);
			this._protocolProcessorMapping.Add(92, this.OnRandomRoleNameRe);
			// Close-session notices reach the reconnect routine through the same table as server
			// replies.
			this._protocolProcessorMapping.Add(100001, this.OnClientCloseSession);
			// The disconnect key exchange finishes a reconnect that OnChallenge began with a
			// DisconnectResponse.
			this._protocolProcessorMapping.Add(200202, this.OnDisconnectKeyExchange);
			this._protocolProcessorMapping.Add(1411, this.OnGetRoomBriefInfoRe);
			this._protocolProcessorMapping.Add(8202, this.OnTopTableGetRe);
			// Registering a do-nothing handler gives the same OK result as leaving the type out of
			// the table. The protocol is still published on the message bus.
			this._protocolProcessorMapping.Add(10005, this.OnIgnoredProtocol);
			this._protocolProcessorMapping.Add(1503, this.OnGMForbidRoleChatRe);
			this._protocolProcessorMapping.Add(1505, this.OnGMForbidRoleLoginRe);
			this._protocolProcessorMapping.Add(1509, this.OnGMHideRe);
			this._protocolProcessorMapping.Add(194, this.OnGetPlayerPositionRe);
			this._protocolProcessorMapping.Add(602, this.OnInviteRoleListRe);
			this._protocolProcessorMapping.Add(123, this.OnAnnounceForbidInfo);
			this._protocolProcessorMapping.Add(1001, this.OnWebResponseRe);
			this._protocolProcessorMapping.Add(10016, this.OnCoupleProtocolB);
			this._protocolProcessorMapping.Add(10015, this.OnCoupleProtocolA);
			this._protocolProcessorMapping.Add(10013, this.OnUseGiftCardRe);
			this._protocolProcessorMapping.Add(165, this.OnSystemNotify);
			this._protocolProcessorMapping.Add(656, this.OnGetServerMusicTopDancersRe);
			this._protocolProcessorMapping.Add(652, this.OnMusicTopDancersNotify);
			this._protocolProcessorMapping.Add(166, this.OnGtTokenNotify);
			this._protocolProcessorMapping.Add(168, this.OnGtCanPushFileWithoutToken);
			this._protocolProcessorMapping.Add(171, this.OnGtPullFileGetTokenRe);
			this._protocolProcessorMapping.Add(4505, this.OnCoupleProtocolC);
			this._protocolProcessorMapping.Add(8891, this.OnStageSendChallengeLetterRe);
			this._protocolProcessorMapping.Add(9038, this.OnGetEachArenaChampionRe);
			this._protocolProcessorMapping.Add(8894, this.OnStageGetRankRe);
			this._protocolProcessorMapping.Add(9033, this.OnArenaGetRankRe);
			this._protocolProcessorMapping.Add(8892, this.OnStageFinishRankNotify);
			this._protocolProcessorMapping.Add(9031, this.OnArenaFinishRankNotify);
			this._protocolProcessorMapping.Add(8960, this.OnCashFirstAddNotify);
			this._protocolProcessorMapping.Add(8603, this.OnFindQualifiedFriendsRe);
			this._protocolProcessorMapping.Add(8614, this.OnDatingMatchedNotify);
			this._protocolProcessorMapping.Add(8610, this.OnDatingActivityStartNotify);
			this._protocolProcessorMapping.Add(8611, this.OnDatingActivityEndNotify);
			this._protocolProcessorMapping.Add(8613, this.OnDatingAttendRe);
			this._protocolProcessorMapping.Add(8616, this.OnDatingLeaveRe);
			this._protocolProcessorMapping.Add(8617, this.OnDatingCancelNotify);
			this._protocolProcessorMapping.Add(8618, this.OnDatingTimeEndNotify);
			this._protocolProcessorMapping.Add(8620, this.OnDatingRoomInviteRe);
			this._protocolProcessorMapping.Add(9001, this.OnFriendProtocol9001);
			this._protocolProcessorMapping.Add(9003, this.OnFriendProtocol9003);
			this._protocolProcessorMapping.Add(9010, this.OnFriendProtocol9010);
			this._protocolProcessorMapping.Add(9013, this.OnFriendProtocol9013);
			this._protocolProcessorMapping.Add(9005, this.OnLineFriendsRankRe);
			this._protocolProcessorMapping.Add(9040, this.OnGetAllArenaMusicRe);
			this._protocolProcessorMapping.Add(9112, this.OnBabyProtocol9112);
			this._protocolProcessorMapping.Add(9133, this.OnBabyProtocol9133);
			this._protocolProcessorMapping.Add(9110, this.OnBabyProtocol9110);
			this._protocolProcessorMapping.Add(9118, this.OnBabyProtocol9118);
			this._protocolProcessorMapping.Add(9119, this.OnBabyProtocol9119);
			this._protocolProcessorMapping.Add(9120, this.OnBabyProtocol9120);
			this._protocolProcessorMapping.Add(9114, this.OnBabyProtocol9114);
			this._protocolProcessorMapping.Add(9115, this.OnBabyProtocol9115);
			this._protocolProcessorMapping.Add(9126, this.OnBabyProtocol9126);
			this._protocolProcessorMapping.Add(9132, this.OnBabyProtocol9132);
			this._protocolProcessorMapping.Add(9131, this.OnBabyProtocol9131);
			this._protocolProcessorMapping.Add(9130, this.OnBabyProtocol9130);
			this._protocolProcessorMapping.Add(9156, this.OnBabyProtocol9156);
			this._protocolProcessorMapping.Add(9117, this.OnBabyAccessaryItemNotify);
			this._protocolProcessorMapping.Add(9141, this.OnBabyProtocol9141);
			this._protocolProcessorMapping.Add(9151, this.OnBabyProtocol9151);
			this._protocolProcessorMapping.Add(9153, this.OnBabyProtocol9153);
			this._protocolProcessorMapping.Add(9154, this.OnBabyWorkCancelNotify);
			this._protocolProcessorMapping.Add(9129, this.OnBabyProtocol9129);
			this._protocolProcessorMapping.Add(9155, this.OnBabyWorkExpDeltaNotify);
			this._protocolProcessorMapping.Add(9213, this.OnTermBeginNotify);
			this._protocolProcessorMapping.Add(9217, this.OnTermListResponse);
			this._protocolProcessorMapping.Add(9214, this.OnTermFinishNotify);
		}
		/// <summary>
		/// Logs the notice and returns OK without reading any field from it.
		/// </summary>
		private HandleResult OnSendAddictionControl(Protocol p)
		{
			Debug.Log("_OnProtocol_SendAddictionControl");
			return HandleResult.OK;
		}
		/// <summary>
		/// Like most handlers here, this one relies on the table pairing the type number with this
		/// concrete class. A different object would make the 'as' cast return null and the field
		/// access throw.
		/// </summary>
		private HandleResult OnArenaGetRankRe(Protocol p)
		{
			Debug.Log("*****recieve Arena rank data******");
			ArenaGetRank_Re arenaGetRank_Re = p as ArenaGetRank_Re;
			// The arena manager receives the ranks even when the arena screen is closed. The UI
			// controller is called only if it currently exists.
			ArenaManager.GetInstance().ApplyArenaRanks(arenaGetRank_Re.arenaid, arenaGetRank_Re.ranks);
			StarArenaController starArenaController = UIControllerManager.GetUIController<StarArenaController>("UIStarArenaController");
			if (starArenaController != null)
			{
				starArenaController.OnArenaRankReceived(p as ArenaGetRank_Re);
			}
			return HandleResult.OK;
		}
		private HandleResult OnArenaFinishRankNotify(Protocol p)
		{
			Debug.Log("Arena finish rank notify:");
			ArenaFinishRankNotify arenaFinishRankNotify = p as ArenaFinishRankNotify;
			// Passes the whole notify to the arena manager without showing any UI here.
			ArenaManager.GetInstance().OnArenaFinishRank(arenaFinishRankNotify);
			return HandleResult.OK;
		}
		private HandleResult OnGetEachArenaChampionRe(Protocol p)
		{
			Debug.Log("_OnProtocol_GetEachArenaChampion_Re");
			GetEachArenaChampion_Re getEachArenaChampion_Re = p as GetEachArenaChampion_Re;
			// Stores the champions in the manager first, then forwards them to the open arena
			// screen, matching the order used for rank replies.
			ArenaManager.GetInstance().OnArenaChampions(getEachArenaChampion_Re.champions);
			StarArenaController starArenaController = UIControllerManager.GetUIController<StarArenaController>("UIStarArenaController");
			if (starArenaController != null)
			{
				starArenaController.OnChampionsReceived(p as GetEachArenaChampion_Re);
			}
			return HandleResult.OK;
		}
		private HandleResult OnGetAllArenaMusicRe(Protocol p)
		{
			Debug.Log("_OnProtocol_GetAllArenaMusic_Re");
			GetAllArenaMusic_Re getAllArenaMusic_Re = p as GetAllArenaMusic_Re;
			// A retcode of 0 means the music list is valid. Any other code is shown through
			// SysMessageController.PopupById instead of the error message table used elsewhere.
			if (getAllArenaMusic_Re.retcode == 0)
			{
				ArenaManager.GetInstance().OnAllArenaMusic(getAllArenaMusic_Re);
			}
			else
			{
				SysMessageController.PopupById(getAllArenaMusic_Re.retcode);
			}
			return HandleResult.OK;
		}
		/// <summary>
		/// The baby handlers pass the raw protocol to BabyManager and return its result unchanged.
		/// A FAILED from the manager is what makes DispatchProtocol log an error for that type.
		/// </summary>
		private HandleResult OnBabyProtocol9112(Protocol p)
		{
			return BabyManager.GetInstance().OnBabyGetRe(p);
		}
		private HandleResult OnBabyProtocol9133(Protocol p)
		{
			return BabyManager.GetInstance().OnCreateNotify(p);
		}
		private HandleResult OnBabyProtocol9110(Protocol p)
		{
			return BabyManager.GetInstance().OnListGetRe(p);
		}
		private HandleResult OnBabyProtocol9132(Protocol p)
		{
			return BabyManager.GetInstance().OnModifyNameNotify(p);
		}
		private HandleResult OnBabyProtocol9131(Protocol p)
		{
			return BabyManager.GetInstance().OnChangeGenderNotify(p);
		}
		private HandleResult OnBabyProtocol9130(Protocol p)
		{
			return BabyManager.GetInstance().OnChangeAstrologyNotify(p);
		}
		private HandleResult OnBabyProtocol9118(Protocol p)
		{
			return BabyManager.GetInstance().OnStage1UpgradeNotify(p);
		}
		private HandleResult OnBabyProtocol9119(Protocol p)
		{
			return BabyManager.GetInstance().OnStage2UpgradeNotify(p);
		}
		private HandleResult OnBabyProtocol9120(Protocol p)
		{
			return BabyManager.GetInstance().OnStage3UpgradeNotify(p);
		}
		private HandleResult OnBabyProtocol9114(Protocol p)
		{
			return BabyManager.GetInstance().OnDeleteRe(p);
		}
		private HandleResult OnBabyProtocol9115(Protocol p)
		{
			return BabyManager.GetInstance().OnDeleteCompleteNotify(p);
		}
		private HandleResult OnBabyProtocol9126(Protocol p)
		{
			return BabyManager.GetInstance().OnTalentWingUnactivateRe(p);
		}
		private HandleResult OnBabyProtocol9156(Protocol p)
		{
			return BabyManager.GetInstance().OnTalentWingUnactivateNotify(p);
		}
		private HandleResult OnBabyProtocol9141(Protocol p)
		{
			return BabyManager.GetInstance().OnEquipmentGetRe(p);
		}
		private HandleResult OnBabyProtocol9153(Protocol p)
		{
			return BabyManager.GetInstance().OnWorkCancelRe(p);
		}
		private HandleResult OnBabyWorkExpDeltaNotify(Protocol p)
		{
			Debug.Log("_OnProtocol_BabyWorkExpDeltaNotify");
			// Unlike most handlers, this one tolerates a protocol of the wrong class. A null cast
			// skips the message and still returns OK.
			BabyWorkExpDeltaNotify notify = p as BabyWorkExpDeltaNotify;
			if (notify != null)
			{
				string text = Config.Item<BabyConfig>().WorkBabyExpGet;
				// work_type is used directly as an index into jobNames, so it must fall inside
				// that array or the lookup throws.
				string jobName = Config.Item<BabyConfig>().jobNames[notify.work_type];
				// The format text receives four arguments: {0} the baby's name, {1} an empty
				// string, {2} the experience delta and {3} the job name. For example, a delta of
				// 15 becomes "15" in the {2} slot.
				text = string.Format(text, new object[]
				{
					notify.baby_name.getString(),
					string.Empty,
					notify.delta_work_exp.ToString(),
					jobName
				});
				ChatMessenger.AddSystemMessage(text);
			}
			return HandleResult.OK;
		}
		private HandleResult OnBabyAccessaryItemNotify(Protocol p)
		{
			Debug.Log("_OnProtocol_BabyAccessaryItemNotify");
			BabyAccessaryItemNotify notify = p as BabyAccessaryItemNotify;
			BabyConfig babyConfig = Config.Item<BabyConfig>();
			string text = string.Empty;
			// notify.id 1 selects the first configured notice text and 2 the second. Any other id
			// leaves the text empty, so nothing is posted.
			switch ((BabyItemSlot)notify.id)
			{
			case BabyItemSlot.FirstSlot:
				text = babyConfig.baby_obtain_item_notifys[0];
				break;
			case BabyItemSlot.SecondSlot:
				text = babyConfig.baby_obtain_item_notifys[1];
				break;
			}
			// Guards against both an unknown slot and a blank configured notice text.
			if (!ExtendedString.IsNullOrEmpty(text))
			{
				ChatMessenger.AddSystemMessage(text);
			}
			return HandleResult.OK;
		}
		private HandleResult OnBabyProtocol9151(Protocol p)
		{
			return BabyManager.GetInstance().OnWorkInfoGetRe(p);
		}
		private HandleResult OnBabyProtocol9129(Protocol p)
		{
			return BabyManager.GetInstance().OnWorkFinishNotify(p);
		}
		private HandleResult OnBabyWorkCancelNotify(Protocol p)
		{
			Debug.Log("_OnProtocol_BabyWorkCancelNotify");
			BabyWorkCancelNotify notify = p as BabyWorkCancelNotify;
			if (notify != null)
			{
				// The baby name is formatted into the configured text as {0}. The result is posted
				// only if it is not empty.
				string text = string.Format(Config.Item<BabyConfig>().workStopedByOther, notify.baby_name.ToString());
				if (!ExtendedString.IsNullOrEmpty(text))
				{
					ChatMessenger.AddSystemMessage(text);
				}
			}
			return HandleResult.OK;
		}
		/// <summary>
		/// Chat types 151, 148, 157 and 160 go straight to ChatMessenger. Type 154 below is
		/// accepted without any action.
		/// </summary>
		private HandleResult OnChatProtocol151(Protocol p)
		{
			ChatMessenger.OnChatProtocol(p);
			return HandleResult.OK;
		}
		private HandleResult OnChatProtocol148(Protocol p)
		{
			ChatMessenger.OnChatProtocol(p);
			return HandleResult.OK;
		}
		private HandleResult OnChatProtocol154(Protocol p)
		{
			return HandleResult.OK;
		}
		private HandleResult OnChatProtocol157(Protocol p)
		{
			ChatMessenger.OnChatProtocol(p);
			return HandleResult.OK;
		}
		private HandleResult OnChatProtocol160(Protocol p)
		{
			ChatMessenger.OnChatProtocol(p);
			return HandleResult.OK;
		}
		private HandleResult OnMessagePostRoomRe(Protocol p)
		{
			DebugLog.Log("_OnProtocol_MessagePostRoom_Re", new object[0]);
			MessagePostRoom_Re messagePostRoom_Re = p as MessagePostRoom_Re;
			if (messagePostRoom_Re.retcode != 0)
			{
				// Codes 1814 and 1815 also tell ChatMessenger that the voice token was refused
				// before the usual error popup. The same check is repeated in every message-post
				// reply below.
				if (messagePostRoom_Re.retcode == 1814 || messagePostRoom_Re.retcode == 1815)
				{
					ChatMessenger.OnVoiceTokenRefused();
				}
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(messagePostRoom_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			// Only a successful room post is passed to ChatMessenger. The other post replies below
			// do nothing on success.
			ChatMessenger.OnChatProtocol(p);
			return HandleResult.OK;
		}
		private HandleResult OnMessagePostChatRe(Protocol p)
		{
			DebugLog.Log("_OnProtocol_MessagePostChat_Re", new object[0]);
			MessagePostChat_Re messagePostChat_Re = p as MessagePostChat_Re;
			if (messagePostChat_Re.retcode != 0)
			{
				if (messagePostChat_Re.retcode == 1814 || messagePostChat_Re.retcode == 1815)
				{
					ChatMessenger.OnVoiceTokenRefused();
				}
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(messagePostChat_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			return HandleResult.OK;
		}
		private HandleResult OnMessagePostSmallSpeakerRe(Protocol p)
		{
			DebugLog.Log("_OnProtocol_MessagePostSmallSpeaker_Re", new object[0]);
			MessagePostSmallSpeaker_Re messagePostSmallSpeaker_Re = p as MessagePostSmallSpeaker_Re;
			if (messagePostSmallSpeaker_Re.retcode != 0)
			{
				if (messagePostSmallSpeaker_Re.retcode == 1814 || messagePostSmallSpeaker_Re.retcode == 1815)
				{
					ChatMessenger.OnVoiceTokenRefused();
				}
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(messagePostSmallSpeaker_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			return HandleResult.OK;
		}
		private HandleResult OnMessagePostHugeSpeakerRe(Protocol p)
		{
			DebugLog.Log("_OnProtocol_MessagePostHugeSpeaker_Re", new object[0]);
			MessagePostHugeSpeaker_Re messagePostHugeSpeaker_Re = p as MessagePostHugeSpeaker_Re;
			if (messagePostHugeSpeaker_Re.retcode != 0)
			{
				if (messagePostHugeSpeaker_Re.retcode == 1814 || messagePostHugeSpeaker_Re.retcode == 1815)
				{
					ChatMessenger.OnVoiceTokenRefused();
				}
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(messagePostHugeSpeaker_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			return HandleResult.OK;
		}
		private HandleResult OnMessagePostFactionRe(Protocol p)
		{
			DebugLog.Log("_OnProtocol_MessagePostFaction_Re", new object[0]);
			MessagePostFaction_Re messagePostFaction_Re = p as MessagePostFaction_Re;
			if (messagePostFaction_Re.retcode != 0)
			{
				if (messagePostFaction_Re.retcode == 1814 || messagePostFaction_Re.retcode == 1815)
				{
					ChatMessenger.OnVoiceTokenRefused();
				}
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(messagePostFaction_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				// This is the only post reply that returns FAILED on an error code, so a faction
				// post failure is also logged by DispatchProtocol.
				return HandleResult.FAILED;
			}
			return HandleResult.OK;
		}
		private HandleResult OnMessageRecvSystem(Protocol p)
		{
			DebugLog.Log("_OnProtocol_MessageRecvSystem", new object[0]);
			MessageRecvSystem messageRecvSystem = p as MessageRecvSystem;
			// HandleSystemMessage returns FAILED only when no text is configured for the message
			// type. In that case the raw content is shown as UTF-8 in the top notification bar.
			if (this.HandleSystemMessage(messageRecvSystem.message) == HandleResult.FAILED)
			{
				SysNotificationController notificationController = UIControllerManager.GetUIController<SysNotificationController>("UISysNotificationController");
				if (notificationController != null)
				{
					notificationController.ShowMessage(messageRecvSystem.message.content.getUTF8String());
				}
			}
			return HandleResult.OK;
		}
		private HandleResult OnSystemNotify(Protocol p)
		{
			DebugLog.Log("_OnProtocol_SystemNotify", new object[0]);
			SysNotificationController notificationController = UIControllerManager.GetUIController<SysNotificationController>("UISysNotificationController");
			SystemNotify systemNotify = p as SystemNotify;
			// Only notice 1 is handled. para1 is a template id, and the first award's announce
			// text of that lottery template is shown.
			if (systemNotify.notice == 1)
			{
				LotteryTemplate lotteryTemplate = Template.GetValue(systemNotify.para1) as LotteryTemplate;
				string announce = string.Empty;
				if (lotteryTemplate != null)
				{
					announce = lotteryTemplate.awards[0].award_announce;
				}
				if (!string.IsNullOrEmpty(announce))
				{
					// Fills the "$name$" placeholder with the role name. For example, an announce
					// of "$name$ won" and a role name "Ann" gives "Ann won".
					announce = announce.Replace("$name$", systemNotify.rolename.getString());
					notificationController.ShowMessage(announce);
				}
			}
			return HandleResult.OK;
		}
		private HandleResult OnGtTokenNotify(Protocol p)
		{
			Debug.Log("_OnProtocol_GtTokenNotify");
			ChatMessenger.OnGtTokenNotify(p as GtTokenNotify);
			return HandleResult.OK;
		}
		private HandleResult OnGtCanPushFileWithoutToken(Protocol p)
		{
			Debug.Log("_OnProtocol_GtCanPushFileWithoutToken");
			ChatMessenger.OnGtCanPushFileWithoutToken(p as GtCanPushFileWithoutToken);
			return HandleResult.OK;
		}
		private HandleResult OnGtPullFileGetTokenRe(Protocol p)
		{
			Debug.Log("_OnProtocol_GtPullFileGetToken_Re");
			ChatMessenger.OnGtPullFileGetTokenRe(p as GtPullFileGetToken_Re);
			return HandleResult.OK;
		}
		/// <summary>
		/// Looks up the configured text for the message type, fills it according to the type, and
		/// sends the result either to the top notification bar or to the chat system channel, as
		/// needTopNotify selects.
		/// </summary>
		private HandleResult HandleSystemMessage(SystemMsg p)
		{
			Debug.Log("_OnProtocol_SystemMessage");
			SystemMsgConfig.SystemMsgItem systemMsg = Config.GetSystemMsg(p.type);
			// A missing entry or empty text returns FAILED, which the caller treats as a cue to
			// show the raw content instead.
			if (systemMsg == null || string.IsNullOrEmpty(systemMsg.text))
			{
				Debug.Log("error:recieved SystemMessage type=" + p.type + ", no text found!");
				return HandleResult.FAILED;
			}
			string text = string.Format("%d", p.reserved1);
			switch (p.type)
			{
			case 102:
				// For type 102, reserved1 is formatted as a duration and replaces the
				// "%reserved1%" placeholder in the configured text.
				text = TimeFormatter.FormatDuration(p.reserved1);
				{
					string text2 = systemMsg.text.Replace("%reserved1%", text);
					if (systemMsg.needTopNotify)
					{
						SysNotificationController notificationController = UIControllerManager.GetUIController<SysNotificationController>("UISysNotificationController");
						if (notificationController != null)
						{
							notificationController.ShowMessage(text2);
						}
					}
					else
					{
						ChatMessenger.AddSystemMessage(text2);
					}
				}
				break;
			case 204:
			{
				int index = 0;
				int num = -1;
				// For type 204, content is a packed stream of pairs: a long role id followed by an
				// int template id. Pairs are read until the stream ends or index passes maxCount.
				OctetsStream octetsStream = new OctetsStream(p.content);
				while (!octetsStream.eos() && index <= systemMsg.maxCount)
				{
					long uid = octetsStream.unmarshal_long();
					int templateID = octetsStream.unmarshal_int();
					// index goes up only when the template id differs from the previous pair. For
					// the pairs (u1,7), (u2,7), (u3,9), the counts are 1, 1 and 2.
					if (templateID != num)
					{
						index++;
						num = templateID;
					}
					// The value is copied into a per-iteration local because the callbacks run
					// later. A closure over index itself would see the loop's final value instead.
					int count = index;
					// The message is built only after both the name lookup and the template lookup
					// call back, so its text uses the resolved role name and template name.
					// QueueMessage is used here where the other branches use ShowMessage.
					PlayerQueries.GetNameById(uid, delegate(long id, string name, Gender gender)
					{
						Template.TryGetValue(templateID, delegate(Template template)
						{
							string text3 = string.Format(systemMsg.text, count, name, template.name);
							if (systemMsg.needTopNotify)
							{
								SysNotificationController notificationController2 = UIControllerManager.GetUIController<SysNotificationController>("UISysNotificationController");
								if (notificationController2 != null)
								{
									notificationController2.QueueMessage(text3);
								}
							}
							else
							{
								ChatMessenger.AddSystemMessage(text3);
							}
						});
					});
				}
				break;
			}
			// Any other type shows the configured text as it is, without placeholders.
			default:
				if (systemMsg.needTopNotify)
				{
					SysNotificationController notificationController3 = UIControllerManager.GetUIController<SysNotificationController>("UISysNotificationController");
					if (notificationController3 != null)
					{
						notificationController3.ShowMessage(systemMsg.text);
					}
				}
				else
				{
					ChatMessenger.AddSystemMessage(systemMsg.text);
				}
				break;
			}
			return HandleResult.OK;
		}
		private HandleResult OnFactionCreateRe(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionCreate_Re");
			FactionCreate_Re factionCreate_Re = p as FactionCreate_Re;
			// Subscribers are notified before the retcode check, so they also see failed
			// creations.
			if (this.OnFactionCreated != null)
			{
				this.OnFactionCreated(p);
			}
			if (factionCreate_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(factionCreate_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			// On success the new faction id is stored on the local player first, because the info
			// request that follows reads it back through ClubId().
			LocalPlayer.GetInstance().ClubId(factionCreate_Re.factionid);
			RequestSender.SendFactionInfo(LocalPlayer.GetInstance().ClubId(), 0);
			PlayerIdMapper.GetInstance().HandleFactionCreate(p);
			return HandleResult.OK;
		}
		private HandleResult OnFactionAbdicateRe(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionAbdicate_Re");
			FactionAbdicate_Re factionAbdicate_Re = p as FactionAbdicate_Re;
			if (factionAbdicate_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(factionAbdicate_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			return HandleResult.OK;
		}
		private HandleResult OnFactionAnnounceRe(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionAnnounce_Re");
			FactionAnnounce_Re factionAnnounce_Re = p as FactionAnnounce_Re;
			// The mapper sees the announce result whether it succeeded or not. The user then gets
			// either the error text or the configured success text.
			PlayerIdMapper.GetInstance().HandleAnnounceResult(p);
			if (factionAnnounce_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(factionAnnounce_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			ClubString clubString = Config.Item<ClubString>();
			SysMessageController.Popup(clubString.modifyAnnounceSucc, PopupMessage.MessageBoxStyle.Default, true);
			return HandleResult.OK;
		}
		private HandleResult OnFactionApplyRe(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionApply_Re");
			FactionApply_Re factionApply_Re = p as FactionApply_Re;
			// The mapper is told before the retcode check, so it also sees failed applications.
			PlayerIdMapper.GetInstance().HandleApplyResult(p);
			if (factionApply_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(factionApply_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			Debug.Log("flag = " + factionApply_Re.flag.ToString());
			// Flags 0 and 2 trigger a fresh role faction exchange request. Other flag values need
			// no follow-up.
			if (factionApply_Re.flag == 0 || factionApply_Re.flag == 2)
			{
				RequestSender.SendRoleFactionEx();
			}
			return HandleResult.OK;
		}
		private HandleResult OnFactionApplyNotify(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionApplyNotify");
			PlayerIdMapper.GetInstance().HandleApplyNotify(p);
			return HandleResult.OK;
		}
		private HandleResult OnFactionAppointRe(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionAppoint_Re");
			FactionAppoint_Re factionAppoint_Re = p as FactionAppoint_Re;
			if (factionAppoint_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(factionAppoint_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			// Appointments reach the mapper only when they succeed.
			PlayerIdMapper.GetInstance().HandleAppoint(p);
			return HandleResult.OK;
		}
		private HandleResult OnFactionDismissRe(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionDismiss_Re");
			FactionDismiss_Re factionDismiss_Re = p as FactionDismiss_Re;
			if (factionDismiss_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(factionDismiss_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			// The club id is reset to 0, meaning no faction, before subscribers run, so they
			// already see the local player outside the dismissed faction.
			LocalPlayer.GetInstance().ClubId(0L);
			if (this.OnFactionDismissed != null)
			{
				this.OnFactionDismissed(p);
			}
			PlayerIdMapper.GetInstance().HandleDismiss(p);
			return HandleResult.OK;
		}
		private HandleResult OnFactionExRe(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionEx_Re");
			// No retcode is checked here. Subscribers and the mapper always receive the reply.
			if (this.OnFactionExchanged != null)
			{
				this.OnFactionExchanged(p);
			}
			PlayerIdMapper.GetInstance().HandleFactionEx(p);
			return HandleResult.OK;
		}
		private HandleResult OnFactionExpelRe(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionExpel_Re");
			FactionExpel_Re factionExpel_Re = p as FactionExpel_Re;
			// The mapper sees every expel result. The messages below follow only on success.
			PlayerIdMapper.GetInstance().HandleExpel(p);
			if (factionExpel_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(factionExpel_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			ClubString clubString = Config.Item<ClubString>();
			LocalPlayer host = LocalPlayer.GetInstance();
			// When the local player is the one expelled, the title name is read for the message
			// before ClubId(0) clears the membership. Then the leave subscribers run.
			if (factionExpel_Re.expellee == host.GetId())
			{
				string text = string.Format(clubString.kickOutMsgToSelf, host.ClubTitleName());
				ChatMessenger.AddSystemMessage(text);
				host.ClubId(0L);
				if (this.OnFactionLeft != null)
				{
					this.OnFactionLeft(p);
				}
			}
			else
			{
				string text2 = string.Format(clubString.kickOutMsgToOther, factionExpel_Re.expellee_name.getString());
				ChatMessenger.AddFactionMessage(text2);
				// When another member is expelled, the faction info is requested again so the
				// member list is refreshed.
				RequestSender.SendFactionInfo(LocalPlayer.GetInstance().ClubId(), 0);
			}
			return HandleResult.OK;
		}
		private HandleResult OnFactionInfoRe(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionInfo_Re");
			FactionInfo_Re factionInfo_Re = p as FactionInfo_Re;
			if (factionInfo_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(factionInfo_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			// Only info about the local player's own faction updates the cached title, badge level
			// and icon name. Info for other factions goes only to the subscribers and the mapper.
			if (factionInfo_Re.factionid == LocalPlayer.GetInstance().ClubId())
			{
				LocalPlayer.GetInstance().ClubTitleName(factionInfo_Re.factionname.getString());
				LocalPlayer.GetInstance().ClubBadgeLevel(factionInfo_Re.level);
				LocalPlayer.GetInstance().ClubIconName(factionInfo_Re.factionsimplename.getString());
			}
			if (this.OnFactionInfoReceived != null)
			{
				this.OnFactionInfoReceived(p);
			}
			PlayerIdMapper.GetInstance().HandleFactionInfo(p);
			return HandleResult.OK;
		}
		private HandleResult OnFactionInviteRe(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionInvite_Re");
			FactionInvite_Re factionInvite_Re = p as FactionInvite_Re;
			PlayerIdMapper.GetInstance().HandleInviteResult(p);
			if (factionInvite_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(factionInvite_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			// Flags 0 and 1 refresh the faction exchange data, and flag 1 also refreshes the
			// faction info. Flag 2 only posts the success text, and only when that text is
			// configured.
			if (factionInvite_Re.flag == 0 || factionInvite_Re.flag == 1)
			{
				RequestSender.SendFactionEx();
				if (factionInvite_Re.flag == 1)
				{
					RequestSender.SendFactionInfo(LocalPlayer.GetInstance().ClubId(), 0);
				}
			}
			else if (factionInvite_Re.flag == 2)
			{
				string inviteSucc = PlayerIdMapper.GetInstance().GetStrings().inviteSucc;
				if (inviteSucc != null)
				{
					ChatMessenger.AddSystemMessage(string.Format(inviteSucc, factionInvite_Re.inviteename.ToString()));
				}
			}
			return HandleResult.OK;
		}
		private HandleResult OnFactionRecommendRe(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionRecommend_Re");
			FactionRecommend_Re factionRecommend_Re = p as FactionRecommend_Re;
			if (factionRecommend_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(factionRecommend_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			// The success text comes from the mapper's string set. It is skipped when that string
			// is null.
			string recommendSucc = PlayerIdMapper.GetInstance().GetStrings().recommendSucc;
			if (recommendSucc != null)
			{
				ChatMessenger.AddSystemMessage(string.Format(recommendSucc, factionRecommend_Re.recommend_rolename.ToString()));
			}
			return HandleResult.OK;
		}
		private HandleResult OnFactionInviteNotify(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionInviteNotify");
			PlayerIdMapper.GetInstance().HandleInviteNotify(p);
			return HandleResult.OK;
		}
		private HandleResult OnFactionNotify4245(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionInviteNotify");
			PlayerIdMapper.GetInstance().HandleRecommendNotify(p);
			return HandleResult.OK;
		}
		private HandleResult OnFactionJoinNotify(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionJoinNotify");
			FactionJoinNotify factionJoinNotify = p as FactionJoinNotify;
			ClubString clubString = Config.Item<ClubString>();
			// When the local player joins, the new id is stored, the info is requested and the
			// join subscribers run. When another role joins, a line is posted to faction chat.
			if (factionJoinNotify.roleid == LocalPlayer.GetInstance().GetId())
			{
				LocalPlayer.GetInstance().ClubId(factionJoinNotify.factionid);
				RequestSender.SendFactionInfo(LocalPlayer.GetInstance().ClubId(), 0);
				if (this.OnFactionJoined != null)
				{
					this.OnFactionJoined(factionJoinNotify);
				}
			}
			else
			{
				string text = string.Format(clubString.joinSuccessHint1, factionJoinNotify.rolename.getString());
				ChatMessenger.AddFactionMessage(text);
			}
			// The mapper is told about every join, whoever the joining role is.
			PlayerIdMapper.GetInstance().HandleJoinNotify(p);
			return HandleResult.OK;
		}
		private HandleResult OnFactionLeaveRe(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionLeave_Re");
			FactionLeave_Re factionLeave_Re = p as FactionLeave_Re;
			if (factionLeave_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(factionLeave_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			LocalPlayer host = LocalPlayer.GetInstance();
			// The club id is cleared only when the leaving role is the local player. The
			// subscribers and the mapper are notified in both cases.
			if (host.GetId() == factionLeave_Re.roleid)
			{
				host.ClubId(0L);
			}
			if (this.OnFactionLeft != null)
			{
				this.OnFactionLeft(p);
			}
			PlayerIdMapper.GetInstance().HandleLeave(p);
			return HandleResult.OK;
		}
		private HandleResult OnFactionListRe(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionList_Re");
			FactionList_Re factionList_Re = p as FactionList_Re;
			// Errors are ignored without a popup, and an empty list reaches neither the
			// subscribers nor the mapper.
			if (factionList_Re.retcode != 0)
			{
				return HandleResult.OK;
			}
			if (factionList_Re.list.Count > 0)
			{
				if (this.OnFactionListReceived != null)
				{
					this.OnFactionListReceived(p);
				}
				PlayerIdMapper.GetInstance().HandleFactionList(p);
			}
			return HandleResult.OK;
		}
		private HandleResult OnFactionMasterUpdateNotify(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionMasterUpdateNotify");
			// A master change re-requests info for the local player's own faction, whichever
			// faction the notice refers to.
			RequestSender.SendFactionInfo(LocalPlayer.GetInstance().ClubId(), 0);
			PlayerIdMapper.GetInstance().HandleMasterUpdate(p);
			return HandleResult.OK;
		}
		private HandleResult OnFactionQueryRe(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionQuery_Re");
			PlayerIdMapper.GetInstance().HandleFactionQuery(p);
			return HandleResult.OK;
		}
		private HandleResult OnFactionUpgradeRe(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionUpgrade_Re");
			FactionUpgrade_Re factionUpgrade_Re = p as FactionUpgrade_Re;
			if (factionUpgrade_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(factionUpgrade_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			PlayerIdMapper.GetInstance().HandleFactionUpgrade(p);
			return HandleResult.OK;
		}
		private HandleResult OnFactionTopRankAwardRe(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionTopRankAward_Re");
			PlayerIdMapper.GetInstance().HandleTopRankAward(p);
			return HandleResult.OK;
		}
		private HandleResult OnRoleFactionExRe(Protocol p)
		{
			Debug.Log("_OnProtocol_RoleFactionEx_Re");
			// No retcode check. Subscribers run first, then the mapper.
			if (this.OnRoleFactionExchanged != null)
			{
				this.OnRoleFactionExchanged(p);
			}
			PlayerIdMapper.GetInstance().HandleRoleFactionEx(p);
			return HandleResult.OK;
		}
		private HandleResult OnFactionContributeNotify(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionContributeNotify");
			PlayerIdMapper.GetInstance().HandleContributeNotify(p);
			return HandleResult.OK;
		}
		private HandleResult OnFactionSignInRe(Protocol p)
		{
			Debug.Log("_OnProtocol_FactionSignInRe");
			PlayerIdMapper.GetInstance().HandleSignIn(p);
			return HandleResult.OK;
		}
		private HandleResult OnGetFactionFormerNameRe(Protocol p)
		{
			Debug.Log("_OnProtocol_GetFactionFormerNameRe");
			PlayerIdMapper.GetInstance().HandleFormerNames(p);
			return HandleResult.OK;
		}
		private HandleResult OnBroadCastFactionModifyName(Protocol p)
		{
			Debug.Log("_OnProtocol_BroadCastFactionModifyName");
			PlayerIdMapper.GetInstance().HandleNameBroadcast(p);
			return HandleResult.OK;
		}
		private HandleResult OnBroadCastFactionModifyTitleName(Protocol p)
		{
			Debug.Log("_OnProtocol_BroadCastFactionModifyTitleName");
			PlayerIdMapper.GetInstance().HandleTitleNameBroadcast(p);
			return HandleResult.OK;
		}
		private HandleResult OnFactionApplyDenyNotify(Protocol p)
		{
			Debug.Log("_OnProtocol_OnFactionApplyDenyNotify");
			PlayerIdMapper.GetInstance().HandleApplyDeny(p);
			return HandleResult.OK;
		}
		/// <summary>
		/// The couple handlers log the protocol and return CoupleManager's result, so a FAILED from
		/// the manager is logged by the dispatcher.
		/// </summary>
		private HandleResult OnCoupleProtocolB(Protocol p)
		{
			Debug.Log(p);
			return CoupleManager.GetInstance().OnPlayerSendLoveNotify(p);
		}
		private HandleResult OnCoupleProtocolA(Protocol p)
		{
			Debug.Log(p);
			return CoupleManager.GetInstance().OnPlayerSendLoveRe(p);
		}
		private HandleResult OnCoupleProtocolC(Protocol p)
		{
			Debug.Log(p);
			return CoupleManager.GetInstance().OnGetLoverShareRe(p);
		}
		/// <summary>
		/// The dating and matching handlers are thin forwards to FriendMatchManager, which owns all
		/// state and UI for those protocols.
		/// </summary>
		private HandleResult OnFindQualifiedFriendsRe(Protocol p)
		{
			return FriendMatchManager.GetInstance().OnFindQualifiedFriendsRe(p);
		}
		private HandleResult OnDatingMatchedNotify(Protocol p)
		{
			return FriendMatchManager.GetInstance().OnDatingMatchedNotify(p);
		}
		private HandleResult OnDatingActivityStartNotify(Protocol p)
		{
			return FriendMatchManager.GetInstance().OnDatingActivityStartNotify(p);
		}
		private HandleResult OnDatingActivityEndNotify(Protocol p)
		{
			return FriendMatchManager.GetInstance().OnDatingActivityEndNotify(p);
		}
		private HandleResult OnDatingAttendRe(Protocol p)
		{
			return FriendMatchManager.GetInstance().OnDatingAttendRe(p);
		}
		private HandleResult OnDatingLeaveRe(Protocol p)
		{
			return FriendMatchManager.GetInstance().OnDatingLeaveRe(p);
		}
		private HandleResult OnDatingCancelNotify(Protocol p)
		{
			return FriendMatchManager.GetInstance().OnDatingCancelNotify(p);
		}
		private HandleResult OnDatingTimeEndNotify(Protocol p)
		{
			return FriendMatchManager.GetInstance().OnDatingTimeEndNotify(p);
		}
		private HandleResult OnDatingRoomInviteRe(Protocol p)
		{
			return FriendMatchManager.GetInstance().OnDatingRoomInviteRe(p);
		}
		private HandleResult OnGMForbidRoleChatRe(Protocol p)
		{
			DebugLog.Log("_OnProtocol_GMForbidRoleChat_Re", new object[0]);
			return HandleResult.OK;
		}
		private HandleResult OnGMForbidRoleLoginRe(Protocol p)
		{
			DebugLog.Log("_OnProtocol_GMForbidRoleLogin_Re", new object[0]);
			return HandleResult.OK;
		}
		private HandleResult OnGMHideRe(Protocol p)
		{
			DebugLog.Log("_OnProtocol_GMHide_Re", new object[0]);
			return HandleResult.OK;
		}
		private HandleResult OnGetPlayerPositionRe(Protocol p)
		{
			GetPlayerPosition_Re getPlayerPosition_Re = p as GetPlayerPosition_Re;
			// The position reply is cast here but interpreted by FriendActionHelper, whose result
			// is returned.
			return FriendActionHelper.OnGetPlayerPositionRe(getPlayerPosition_Re);
		}
		private HandleResult OnAnnounceForbidInfo(Protocol p)
		{
			DebugLog.Log("_OnProtocol_AnnounceForbidInfo", new object[0]);
			return HandleResult.OK;
		}
		private HandleResult OnGetRoomListRe(Protocol p)
		{
			Debug.Log("_OnProtocol_GetRoomList_Re");
			GetRoomList_Re getRoomList_Re = p as GetRoomList_Re;
			RoomListService roomListHandler = RoomListService.GetInstance();
			// Without a room list service the reply is dropped, but it still returns OK.
			if (roomListHandler == null)
			{
				return HandleResult.OK;
			}
			roomListHandler.SetTotalRooms(getRoomList_Re.totalroom);
			roomListHandler.SetRangeStart(getRoomList_Re.rangestart);
			roomListHandler.SetRangeEnd(getRoomList_Re.rangeend);
			roomListHandler.SetIdleOnly(getRoomList_Re.inidle);
			// The reply replaces the whole cached page: totals and range are set, the old rooms
			// are cleared, then the new list is added.
			roomListHandler.ClearRooms();
			roomListHandler.AddRooms(getRoomList_Re.list);
			return HandleResult.OK;
		}
		private HandleResult OnGetRoomIdByLogicIdRe(Protocol p)
		{
			Debug.Log("_OnProtocol_GetRoomIDByLogicID_Re");
			GetRoomIDByLogicID_Re getRoomIDByLogicID_Re = p as GetRoomIDByLogicID_Re;
			if (getRoomIDByLogicID_Re.retcode == 0)
			{
				// client_flag chooses what to do with the resolved room id. Value a enters the
				// room and value b requests the room's brief info. Any other value does nothing.
				switch ((ClientFlag)getRoomIDByLogicID_Re.client_flag)
				{
				case ClientFlag.a:
					RequestSender.EnterRoomWithoutPassword(getRoomIDByLogicID_Re.room_id);
					break;
				case ClientFlag.b:
					RequestSender.SendGetRoomBriefInfo(getRoomIDByLogicID_Re.room_id);
					break;
				}
			}
			else
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(getRoomIDByLogicID_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
			}
			return HandleResult.OK;
		}
		private HandleResult OnGetRoomLogicIdByIdRe(Protocol p)
		{
			Debug.Log("_OnProtocol_GetRoomLogicIDByID_Re");
			GetRoomLogicIDByID_Re getRoomLogicIDByID_Re = p as GetRoomLogicIDByID_Re;
			if (getRoomLogicIDByID_Re.retcode == 0)
			{
				if (this.OnRoomLogicIdReceived != null)
				{
					this.OnRoomLogicIdReceived(p);
				}
			}
			else
			{
				// A failed lookup is only logged, without a popup, and subscribers are not called.
				DebugLog.Log("An error occured, retcode: ", new object[]
				{
					getRoomLogicIDByID_Re.retcode
				});
			}
			return HandleResult.OK;
		}
		private HandleResult OnGetRoomBriefInfoRe(Protocol p)
		{
			GetRoomBriefInfo_Re getRoomBriefInfo_Re = p as GetRoomBriefInfo_Re;
			// Subscribers still receive a failed brief info reply, after the error popup.
			if (getRoomBriefInfo_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(getRoomBriefInfo_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
			}
			if (this.OnRoomBriefReceived != null)
			{
				this.OnRoomBriefReceived(getRoomBriefInfo_Re);
			}
			return HandleResult.OK;
		}
		private HandleResult OnRoomInviteRe(Protocol p)
		{
			RoomInvite_Re roomInvite_Re = p as RoomInvite_Re;
			if (roomInvite_Re.retcode != 0)
			{
				// An invite failure goes to the chat system channel instead of a popup.
				ChatMessenger.AddSystemMessage(ErrorMessages.Instance().GetErrorMessage(roomInvite_Re.retcode));
				return HandleResult.OK;
			}
			return HandleResult.OK;
		}
		private HandleResult OnRoomInviteRequest(Protocol p)
		{
			DebugLog.Log("_OnProtocol_RoomInviteRequest", new object[0]);
			RoomInviteRequest invite = p as RoomInviteRequest;
			WorldBase world = WorldBase.Current();
			if (world != null && world.WorldType() != WorldType.PlayRoom)
			{
				Game.StartCoroutine(this.WaitOneFrame());
			}
			// The invite popup appears only outside a play room, when the camera shake setting is
			// off and InviteController allows invites. Otherwise the invite is silently dropped.
			if (WorldBase.Current().WorldType() != WorldType.PlayRoom && !SystemSettings.IsCameraShake && InviteController.CanInvite())
			{
				string hint = Config.Item<CommonString>().invite_hint;
				// The popup text shows the inviter's name and the room's logic id, but accepting
				// enters by the room id held in the captured request.
				hint = string.Format(hint, invite.invitername.getString(), invite.logic_roomid);
				PopupMessage popup = SysMessageController.Popup(hint, PopupMessage.MessageBoxStyle.Confirm);
				popup.OnOk = new PopupMessage.MessageCallback(delegate(MessageContext userdata)
				{
					RequestSender.EnterRoomWithoutPassword(invite.roomid);
				});
			}
			return HandleResult.OK;
		}
		private IEnumerator WaitOneFrame()
		{
			yield return null;
		}
		private HandleResult OnInvitationRequest(Protocol p)
		{
			InvitationHandlers.HandleInvitationRequest(p);
			return HandleResult.OK;
		}
		private HandleResult OnInvitationPostRe(Protocol p)
		{
			InvitationHandlers.HandleInvitationPostResponse(p);
			return HandleResult.OK;
		}
		private HandleResult OnNameQueryProtocol(Protocol p)
		{
			return PlayerQueries.NameQuery._HandleReceiveProtocol(p);
		}
		private HandleResult OnIdQueryProtocol(Protocol p)
		{
			return PlayerQueries.IdQuery._HandleReceiveProtocol(p);
		}
		private HandleResult OnInviteRoleListRe(Protocol p)
		{
			DebugLog.Log("_OnProtocol_InviteRoleList_Re", new object[0]);
			InviteRoleList_Re inviteRoleList_Re = p as InviteRoleList_Re;
			WaitRoomWorld waitRoomWorld = WaitRoomWorld.Instance();
			// The role list is forwarded only while a wait room world exists and a subscriber is
			// set.
			if (waitRoomWorld != null && this.OnInviteRoleListReceived != null)
			{
				this.OnInviteRoleListReceived(inviteRoleList_Re);
			}
			return HandleResult.OK;
		}
		/// <summary>
		/// Computes the login challenge response as an HMAC-MD5 of the challenge nonce keyed with
		/// material from _nonceKey. _response is built from _nonceKey, used as the HMAC key and
		/// also given to Final as its output.
		/// </summary>
		private void ComputeChallengeResponse(Protocol p)
		{
			Challenge challenge = p as Challenge;
			HMAC_MD5Hash hMAC_MD5Hash = new HMAC_MD5Hash();
			this._response = new Octets(this._nonceKey);
			hMAC_MD5Hash.SetParameter(this._response);
			hMAC_MD5Hash.Update(challenge.nonce);
			hMAC_MD5Hash.Final(this._response);
		}
		private HandleResult OnChallenge(Protocol p)
		{
			DebugLog.Log("323232323232323232_OnProtocol_Challenge, _isLoggedIn={0}, _glink={1}", new object[]
			{
				this._isLoggedIn,
				this._glink
			});
			// Without a link client the challenge is ignored, because neither path can send a
			// reply.
			if (this._glink == null)
			{
				return HandleResult.OK;
			}
			Challenge challenge = p as Challenge;
			// Before login completes, the platform builds the nonce key only if the network
			// session is not logged in either. The response is then derived from that key and the
			// challenge.
			if (!this._isLoggedIn)
			{
				if (!NetworkSession.Instance().IsLoggedIn())
				{
					this._nonceKey = PlatformObject.GetInstance().BuildChallengeResponse(challenge, this._glink);
					this.ComputeChallengeResponse(p);
				}
			}
			else if (this._glink.Status == LinkState.Disconnected && this._glink.LinkCloseCode != CloseCode.CLOSE_ACTIVE)
			{
				LocalPlayer host = LocalPlayer.GetInstance();
				DebugLog.Log("DisconnectResponse, host={0}", new object[]
				{
					host
				});
				if (host != null)
				{
					DisconnectResponse disconnectResponse = new DisconnectResponse();
					disconnectResponse.roleid = host.GetId();
					HMAC_MD5Hash hMAC_MD5Hash = new HMAC_MD5Hash();
					// The reconnect HMAC is keyed with _response over the new nonce. This is why
					// the first challenge of the session must have been handled.
					Octets parameter = this._response.Clone() as Octets;
					hMAC_MD5Hash.SetParameter(parameter);
					hMAC_MD5Hash.Update(challenge.nonce.Clone() as Octets);
					hMAC_MD5Hash.Final(disconnectResponse.response);
					this._glink.Send(this._glink.GetSession(), disconnectResponse);
					// The status set here is the one RestoreConnectionAfterDelay waits for before
					// marking the link connected.
					this._glink.Status = LinkState.DisconnectResponseSended;
				}
			}
			return HandleResult.OK;
		}
		private HandleResult OnZentanixAccessTokenNotify(Protocol p)
		{
			Debug.Log("_OnProtocol_ZentanixAccessTokenNotify");
			ZentanixAccessTokenNotify zentanixAccessTokenNotify = p as ZentanixAccessTokenNotify;
			// The token is used only when the platform object is the specific subclass tested
			// here. On any other platform the notice is dropped.
			if (PlatformObject.GetInstance() is ForGamesPlatform)
			{
				string tokenString = zentanixAccessTokenNotify.access_token.getUTF8String();
				Debug.Log("Recieve _OnProtocol_ZentanixAccessTokenNotify");
				(PlatformObject.GetInstance() as ForGamesPlatform).SetSessionToken(tokenString);
			}
			return HandleResult.OK;
		}
		/// <summary>
		/// Runs one HMAC-MD5 pass with the given key over data and returns what Final gives back
		/// for the output buffer.
		/// </summary>
		private Octets ComputeHmac(Octets key, Octets data, Octets output)
		{
			HMAC_MD5Hash hMAC_MD5Hash = new HMAC_MD5Hash();
			hMAC_MD5Hash.SetParameter(key);
			hMAC_MD5Hash.Update(data);
			return hMAC_MD5Hash.Final(output);
		}
		/// <summary>
		/// Sets both link securities from HMAC(_nonceKey, nonce), then echoes the exchange with the
		/// kick choice filled in. _nonceKey must already be set by OnChallenge.
		/// </summary>
		private HandleResult OnKeyExchange(Protocol p)
		{
			DebugLog.Log("KeyExchange", new object[0]);
			KeyExchange keyExchange = p as KeyExchange;
			Octets octets = new Octets();
			octets = this.ComputeHmac(this._nonceKey, keyExchange.nonce, octets);
			// The output and input securities are both installed before the reply is sent back
			// through the link.
			this._glink.SetOSecurity(this._glink.GetSession(), "ARCFOURSECURITY", octets);
			LANRAREL.Common.Security.Security security = LANRAREL.Common.Security.Security.Create("RANDOM");
			security.Update(keyExchange.nonce.resize(16));
			Octets octets2 = new Octets();
			octets2 = this.ComputeHmac(this._nonceKey, keyExchange.nonce, octets2);
			this._glink.SetISecurity(this._glink.GetSession(), "DECOMPRESSARCFOURSECURITY", octets2);
			// BlKickUser is set by the buttons of the kick popup in OnErrorInfo, so the user's
			// choice travels to the server in this reply.
			keyExchange.blkickuser = Game.Instance.BlKickUser;
			this._glink.SendProtocol(keyExchange);
			return HandleResult.OK;
		}
		private HandleResult OnGuestKeyExchange(Protocol p)
		{
			DebugLog.Log("GuesetKeyExchange", new object[0]);
			GuestKeyExchange guestKeyExchange = p as GuestKeyExchange;
			// For guests the server sends the output key directly. The client then makes its own
			// input key and returns it in the same protocol.
			this._glink.SetOSecurity(this._glink.GetSession(), "ARCFOURSECURITY", guestKeyExchange.key);
			Octets octets = new Octets();
			LANRAREL.Common.Security.Security security = LANRAREL.Common.Security.Security.Create("RANDOM");
			// A 128-byte buffer is passed through the "RANDOM" security, then used as the input
			// key and sent back as guestKeyExchange.key.
			security.Update(octets.resize(128));
			this._glink.SetISecurity(this._glink.GetSession(), "DECOMPRESSARCFOURSECURITY", octets);
			guestKeyExchange.key = octets;
			this._glink.SendProtocol(guestKeyExchange);
			return HandleResult.OK;
		}
		private HandleResult OnOnlineAnnounce(Protocol p)
		{
			Debug.Log("OnLineAnnounce");
			OnlineAnnounce onlineAnnounce = p as OnlineAnnounce;
			NetworkSession session = NetworkSession.Instance();
			// Stores the zone id and user id on the network session before asking for the role
			// list with that same user id.
			NetworkSession.Instance().ProfileSlot(onlineAnnounce.zoneid);
			session.Channel(onlineAnnounce.userid.getUTF8String());
			Debug.Log("userid: " + session.Channel());
			RoleList roleList = new RoleList();
			roleList.userid = onlineAnnounce.userid;
			this._glink.SendProtocol(roleList);
			// Keep-alive starts only after the handshake reaches the announce step.
			this._glink.IsKeepAliveEnabled = true;
			return HandleResult.OK;
		}
		private HandleResult OnWebResponseRe(Protocol p)
		{
			DebugLog.Log("_OnProtocol_WebResponse_Re", new object[0]);
			return HandleResult.OK;
		}
		private HandleResult OnMatrixChallenge(Protocol p)
		{
			DebugLog.Log("_OnProtocol_MatrixChallenge", new object[0]);
			return HandleResult.OK;
		}
		private HandleResult OnGuestAnnounce(Protocol p)
		{
			Debug.Log("GuestAnnounce");
			GuestAnnounce guestAnnounce = p as GuestAnnounce;
			// A failed guest announce returns FAILED, so the dispatcher logs it, and the stored
			// identity is left unchanged.
			if (guestAnnounce.retcode != 0)
			{
				return HandleResult.FAILED;
			}
			// The identity is persisted so a later guest login on this device can reuse it.
			PlayerPrefs.SetString("pw_wendance_guest_identity", guestAnnounce.identity.ToString());
			return HandleResult.OK;
		}
		private HandleResult OnLineList(Protocol p)
		{
			DebugLog.Log("todo: Protocol LineList", new object[0]);
			return HandleResult.OK;
		}
		private HandleResult OnPasswordOutdated(Protocol p)
		{
			DebugLog.Log("todo:password is outdate", new object[0]);
			return HandleResult.OK;
		}
		private HandleResult OnErrorInfo(Protocol p)
		{
			ErrorInfo errorInfo = p as ErrorInfo;
			DebugLog.Log("retcode={0}, info={1}", new object[]
			{
				errorInfo.retcode.ToString(),
				Encoding.UTF8.GetString(errorInfo.info.getBytes())
			});
			// A retcode of 0 is logged and otherwise ignored.
			if (errorInfo.retcode != 0)
			{
				// On the login screen, the waiting hint is restarted and the login controls are
				// re-enabled, so the user can try again.
				if (WorldBase.Current().WorldType() == WorldType.LoginWorld)
				{
					WaitingHintPage.GetInstance().StartRoutine();
					LoginController.EnableAllInterfaces();
				}
				// Code 10 opens a confirm popup whose buttons set BlKickUser to 1 or 0. That value
				// is sent in the next key exchange. The session logs out either way.
				if (errorInfo.retcode == 10)
				{
					PopupMessage popup = SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(errorInfo.retcode), PopupMessage.MessageBoxStyle.Confirm, true);
					if (SessionController._kickConfirmCallback == null)
					{
						SessionController._kickConfirmCallback = new PopupMessage.MessageCallback(SessionController.OnKickConfirmed);
					}
					popup.OnOk = SessionController._kickConfirmCallback;
					if (SessionController._kickCancelCallback == null)
					{
						SessionController._kickCancelCallback = new PopupMessage.MessageCallback(SessionController.OnKickCancelled);
					}
					popup.OnCancel = SessionController._kickCancelCallback;
					NetworkSession.Instance().Logout();
				}
				else if (errorInfo.retcode == 2 || errorInfo.retcode == 3 || errorInfo.retcode == 4 || errorInfo.retcode == 5 || errorInfo.retcode == 8 || errorInfo.retcode == 19)
				{
					SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(errorInfo.retcode), PopupMessage.MessageBoxStyle.Default, true);
					NetworkSession.Instance().Logout();
				}
				else
				{
					// Every other code also marks the game offline and sets the relogin status,
					// except code 32, which skips the status change.
					SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(errorInfo.retcode), PopupMessage.MessageBoxStyle.Default, true);
					NetworkSession.Instance().Logout();
					Game.Instance.NetworkState = NetworkState.Offline;
					if (errorInfo.retcode != 32)
					{
						SysStatusController.SetStatus(SysStatusController.SysStatus.ReLogin);
					}
				}
			}
			return HandleResult.OK;
		}
		private HandleResult OnKeepAlive(Protocol p)
		{
			KeepAlive keepAlive = p as KeepAlive;
			// The server's max_id is passed to the sequence tracker, which removes tracked entries
			// up to that id.
			SequenceTracker.RemoveUpTo(keepAlive.max_id);
			return HandleResult.OK;
		}
		/// <summary>
		/// Shuts down the thread pool first so no queued reconnect task runs, then returns to the
		/// login world and logs out with the false argument.
		/// </summary>
		private void ShutdownSession()
		{
			LANRAREL.Common.ThreadPool.ShutDown();
			this.ReturnToLogin();
			NetworkSession.Instance().Logout(false);
		}
		private void ReturnToLogin()
		{
			// Enters the login world only if it is not already current, so calling this from the
			// login screen does nothing.
			WorldType worldType = WorldBase.Current().WorldType();
			if (worldType != WorldType.LoginWorld)
			{
				DebugLog.Log("LoginWorld.Start()", new object[0]);
				LoginWorldState.Enter(true);
			}
		}
		/// <summary>
		/// A reconnect is allowed only for a logged-in session whose link was not closed actively.
		/// </summary>
		private bool CanReconnect()
		{
			return this._isLoggedIn && this._glink.LinkCloseCode != CloseCode.CLOSE_ACTIVE;
		}
		/// <summary>
		/// Tries to restore a dropped session, then shuts it down if that fails. It waits 2 s, then
		/// makes up to 30 attempts, each followed by a 3 s wait. That is at most about 92 s before
		/// giving up.
		/// </summary>
		private IEnumerator RunCloseSessionRoutine(ClientCloseSession ar)
		{
			this._closeSessionRoutineCount++;
			bool isResponsed = false;
			bool reconnectTried = false;
			if (this.CanReconnect())
			{
				reconnectTried = true;
				SysStatusController.SetStatus(SysStatusController.SysStatus.Kicked);
				yield return new WaitForSeconds(2f);
				int reconnectCounter = 0;
				while (reconnectCounter < 30)
				{
					// Once the link responds, or reconnecting is no longer allowed, the remaining
					// iterations only count up without waiting, so the loop ends at once.
					if (!isResponsed && this.CanReconnect())
					{
						LANRAREL.Common.ThreadPool.AddTask(new ReconnectTask(this._glink, 1));
						Debug.Log("_lpfnOnClientCloseSession reconnectCounter=" + reconnectCounter);
						yield return new WaitForSeconds(3f);
						DebugLog.Log("_isLoggedIn={0}, _glink={1}", new object[]
						{
							this._isLoggedIn,
							this._glink
						});
						// An attempt counts as successful only if the link is Connected and has a
						// session.
						isResponsed = (this._glink.Status == LinkState.Connected && null != this._glink.GetSession());
					}
					reconnectCounter++;
				}
				// On success the maintenance status is shown for 2 s and then cleared.
				if (isResponsed)
				{
					SysStatusController.SetStatus(SysStatusController.SysStatus.Maintenance);
					yield return new WaitForSeconds(2f);
					SysStatusController.SetStatus(SysStatusController.SysStatus.None);
				}
			}
			DebugLog.Log("_isLoggedIn={0}, _glink={1}, isResponsed={2}", new object[]
			{
				this._isLoggedIn,
				this._glink,
				isResponsed
			});
			// Failure, including the case where no reconnect was allowed, shuts the session down.
			// The hint popup appears only when reconnecting was actually tried, and closing the
			// popup does not cancel it.
			if (!isResponsed)
			{
				this.ShutdownSession();
				LoginString logintr = Config.Item<LoginString>();
				if (reconnectTried && logintr != null)
				{
					SysMessageController.Popup(logintr.closeSessionHint).CancelOnClose = false;
				}
			}
			this._closeSessionRoutineCount--;
			yield break;
		}
		private HandleResult OnClientCloseSession(Protocol p)
		{
			DebugLog.Log("_OnProtocol_ClientCloseSession, _closeSessionRoutineCount= {0}, _glink={1}", new object[]
			{
				this._closeSessionRoutineCount,
				this._glink
			});
			// Close notices that arrive while a routine is running are ignored, so two retry loops
			// never overlap.
			if (this._closeSessionRoutineCount == 0)
			{
				ClientCloseSession cer = p as ClientCloseSession;
				Game.StartCoroutine(this.RunCloseSessionRoutine(cer));
			}
			return HandleResult.OK;
		}
		private HandleResult OnDisconnectKeyExchange(Protocol p)
		{
			Debug.Log("_OnProtocol_DisconnectKeyExchange");
			DisconnectKeyExchange disconnectKeyExchange = p as DisconnectKeyExchange;
			Octets octets = new Octets();
			// The keys are derived the same way as in OnKeyExchange, from _nonceKey and the new
			// nonce.
			octets = this.ComputeHmac(this._nonceKey, disconnectKeyExchange.nonce, octets);
			this._glink.SetOSecurity(this._glink.GetSession(), "ARCFOURSECURITY", octets);
			LANRAREL.Common.Security.Security security = LANRAREL.Common.Security.Security.Create("RANDOM");
			security.Update(disconnectKeyExchange.nonce.resize(16));
			Octets octets2 = new Octets();
			octets2 = this.ComputeHmac(this._nonceKey, disconnectKeyExchange.nonce, octets2);
			this._glink.SetISecurity(this._glink.GetSession(), "DECOMPRESSARCFOURSECURITY", octets2);
			// Acknowledges the server's max_id, then replaces it with the client's current
			// sequence before echoing the protocol back.
			SequenceTracker.RemoveUpTo(disconnectKeyExchange.max_id);
			disconnectKeyExchange.max_id = SequenceTracker.CurrentSequence();
			this._glink.Send(this._glink.GetSession(), disconnectKeyExchange);
			this._glink.IsKeepAliveEnabled = true;
			// The link is marked connected one second later, and only if nothing changed the
			// status in the meantime.
			Game.StartCoroutine(this.RestoreConnectionAfterDelay());
			return HandleResult.OK;
		}
		/// <summary>
		/// After one second, this checks that a session still exists and that the status is still
		/// DisconnectResponseSended from OnChallenge. Only then does it mark the link connected and
		/// flush the pending sequence data.
		/// </summary>
		private IEnumerator RestoreConnectionAfterDelay()
		{
			yield return new WaitForSeconds(1f);
			if (this._glink.GetSession() == null)
			{
				Debug.Log("No session");
				yield break;
			}
			if (this._glink.Status != LinkState.DisconnectResponseSended)
			{
				Debug.Log("Invalid call");
				yield break;
			}
			this._glink.Status = LinkState.Connected;
			SequenceTracker.FlushPending();
		}
		private HandleResult OnIgnoredProtocol(Protocol p)
		{
			return HandleResult.OK;
		}
		private HandleResult OnUseGiftCardRe(Protocol p)
		{
			DebugLog.Log("_OnProtocol_UseGiftCard_Re", new object[0]);
			UseGiftCard_Re useGiftCard_Re = p as UseGiftCard_Re;
			if (useGiftCard_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(useGiftCard_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			GiftCardString giftCardString = Config.Item<GiftCardString>();
			string text = string.Empty;
			// obtain_items.key is a template id and value is a count. For an item named "Rose" and
			// a value of 3, the text becomes "RoseX3" before it is placed into obtainGiftsMsg.
			IvtrItemTemplate itemTemplate = Template.GetValue(useGiftCard_Re.obtain_items.key) as IvtrItemTemplate;
			// When the key is not an item template, nothing is shown, even on success.
			if (itemTemplate != null)
			{
				text = text + itemTemplate.name + "X" + useGiftCard_Re.obtain_items.value;
				text = string.Format(giftCardString.obtainGiftsMsg, text);
				SysMessageController.Popup(text, PopupMessage.MessageBoxStyle.Default, true);
			}
			return HandleResult.OK;
		}
		/// <summary>
		/// The mail handlers pass the protocol to MailManager and return its result.
		/// </summary>
		private HandleResult OnMailProtocol1208(Protocol p)
		{
			return MailManager.Instance().OnDeleteMailRe(p);
		}
		private HandleResult OnMailProtocol1201(Protocol p)
		{
			return MailManager.Instance().OnFetchMailRe(p);
		}
		private HandleResult OnMailProtocol1210(Protocol p)
		{
			return MailManager.Instance().OnMarkReadMailRe(p);
		}
		private HandleResult OnMailProtocol1202(Protocol p)
		{
			return MailManager.Instance().OnNewMailNotify(p);
		}
		private HandleResult OnMailProtocol1204(Protocol p)
		{
			return MailManager.Instance().OnPostMailRe(p);
		}
		private HandleResult OnMailProtocol1216(Protocol p)
		{
			return MailManager.Instance().OnObtainMailAttachRe(p);
		}
		private HandleResult OnGetServerMusicTopDancersRe(Protocol p)
		{
			Debug.Log("_OnProtocol_GetServerMusicTopDancers_Re");
			GetServerMusicTopDancers_Re getServerMusicTopDancers_Re = p as GetServerMusicTopDancers_Re;
			// Only errors are acted on. A successful top dancers reply is dropped here.
			if (getServerMusicTopDancers_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(getServerMusicTopDancers_Re.retcode), PopupMessage.MessageBoxStyle.Default, null);
				return HandleResult.OK;
			}
			return HandleResult.OK;
		}
		private HandleResult OnMusicTopDancersNotify(Protocol p)
		{
			Debug.Log("_OnProtocol_MusicTopDancersNotify");
			return HandleResult.OK;
		}
		private HandleResult OnPVPPKNotify(Protocol p)
		{
			Debug.Log("_OnProtocol_PVPPKNotify");
			PVPPKNotify pvpPKNotify = p as PVPPKNotify;
			// The room is prepared from the notify: scene field, game mode, scene index from
			// musicid, and room kind c.
			RoomState.GetInstance().SetSceneIndexField(pvpPKNotify.scene);
			RoomState.GetInstance().SetGameMode((GameMode)pvpPKNotify.mode);
			RoomState.GetInstance().SetSceneIndex(pvpPKNotify.musicid);
			RoomState.GetInstance().SetRoomKind(PlayerRole.c);
			// The local player and the rival are each added to NoteRegistry as a RankPlayer, local
			// first. Each uses the same four fields, filled from the local player and from
			// notify.rival.
			RankPlayer self = new RankPlayer();
			self.a = LocalPlayer.GetInstance().GetId();
			self.ilw = LocalPlayer.GetInstance().DisplayName();
			self.ilx = (sbyte)LocalPlayer.GetInstance().CurrentGender();
			self.b = (sbyte)LocalPlayer.GetInstance().DisplayLevel();
			NoteRegistry.GetInstance().Add(self);
			// Any non-zero rival gender maps to 1. Zero stays 0.
			Gender rivalGender = (Gender)((pvpPKNotify.rival.gender != 0) ? 1 : 0);
			ElsePlayerController rivalPlayer = new ElsePlayerController(pvpPKNotify.rival.name.getString(), rivalGender);
			rivalPlayer.DisplayLevel((short)pvpPKNotify.rival.level);
			rivalPlayer.SetId(pvpPKNotify.rival.roleid);
			rivalPlayer.PackedValue(Player.PackIds(1987, 12, 1));
			ItemRegistry.GetInstance().Add(rivalPlayer);
			// The rival's full show info is requested separately, after the controller is
			// registered.
			ProtocolSender.SendCommand(new GetPlayerShowInfo
			{
				target_roleid = pvpPKNotify.rival.roleid
			});
			RankPlayer rival = new RankPlayer();
			rival.a = pvpPKNotify.rival.roleid;
			rival.ilw = pvpPKNotify.rival.name.getString();
			rival.ilx = (sbyte)pvpPKNotify.rival.gender;
			rival.b = (sbyte)pvpPKNotify.rival.level;
			NoteRegistry.GetInstance().Add(rival);
			return HandleResult.OK;
		}
		private HandleResult OnPVPOperationRe(Protocol p)
		{
			PVPOperation_Re pvpOperation_Re = p as PVPOperation_Re;
			Debug.Log("_OnProtocol_PVPOperation_Re" + pvpOperation_Re.oper.ToString());
			if (pvpOperation_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(pvpOperation_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			return HandleResult.OK;
		}
		private HandleResult OnPVPGetRankTableRe(Protocol p)
		{
			PVPGetRankTable_Re pvpGetRankTable_Re = p as PVPGetRankTable_Re;
			Debug.Log("_OnProtocol_PVPGetRankTable_Re");
			if (pvpGetRankTable_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(pvpGetRankTable_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			// A successful rank table is only logged with its entry count.
			Debug.Log("pvp rank player num is" + pvpGetRankTable_Re.ranks.Count.ToString());
			return HandleResult.OK;
		}
		private HandleResult OnPVPPKResult(Protocol p)
		{
			return HandleResult.OK;
		}
		private HandleResult OnPVPHallRankNotify(Protocol p)
		{
			PVPHallRankNotify pvpHallRankNotify = p as PVPHallRankNotify;
			Debug.Log("HallRankNotify rank value is" + pvpHallRankNotify.rank.ToString());
			return HandleResult.OK;
		}
		private HandleResult OnPVPBRQuinellaNotify(Protocol p)
		{
			Debug.Log("_OnProtocol_PVPBRQuinellaNotify");
			return HandleResult.OK;
		}
		private HandleResult OnPVPBRAeraOpenNotify(Protocol p)
		{
			Debug.Log("_OnProtocol_PVPBRAeraOpenNotify");
			return HandleResult.OK;
		}
		private HandleResult OnPVPBRAeraCloseNotify(Protocol p)
		{
			Debug.Log("_OnProtocol_PVPBRAeraCloseNotify");
			return HandleResult.OK;
		}
		private HandleResult OnPVPBRAeraFinalRewardNotify(Protocol p)
		{
			Debug.Log("_OnProtocol_PVPBRAeraFinalRewardNotify");
			return HandleResult.OK;
		}
		public string GetAccountName()
		{
			return this._userId;
		}
		private void SetAccountName(string ar)
		{
			this._userId = ar;
		}
		public bool GetIsGuest()
		{
			return this._bGuideLaunched;
		}
		public void SetIsGuest(bool ar)
		{
			this._bGuideLaunched = ar;
		}
		public void MarkLoggedOut()
		{
			this._isLoggedIn = false;
		}
		/// <summary>
		/// Stores the account name and, when a role exists, builds the local player from it. Then
		/// it picks the next step: fetch more, create a role, select the role, or enter the scene.
		/// </summary>
		private HandleResult OnRoleListRe(Protocol p)
		{
			DebugLog.Log("RoleList_re", new object[0]);
			RoleList_Re roleList_Re = p as RoleList_Re;
			if (roleList_Re.retcode != 0)
			{
				return HandleResult.FAILED;
			}
			this.SetAccountName(roleList_Re.userid.getString());
			GRoleInfo roleinfo = roleList_Re.roleinfo;
			Debug.Log("RoleList Get:" + roleinfo.id);
			// An id above zero means the account already has a role. Its info is cached and copied
			// to the local player, the host data and the id mapper.
			if (roleinfo.id > 0L)
			{
				DebugLog.Log("A role already existed", new object[0]);
				this._roleInfo = roleinfo;
				this._roleId = roleinfo.id;
				this.SetRoleCreateTime(TimeFormatter.FromUnixTime(this._roleInfo.create_time));
				DebugLog.Log("Role Create time:{0} == {1}", new object[]
				{
					TimeFormatter.ToUnixTime(this.GetRoleCreateTime()),
					this._roleInfo.create_time
				});
				Gender gender = (Gender)((roleinfo.gender != 0) ? 1 : 0);
				LocalPlayer localPlayer = new LocalPlayer(this._roleInfo.name.ToString(), gender);
				localPlayer.ClubId(roleinfo.factionid);
				localPlayer.SetInvitationMask(roleinfo.factiontitle);
				localPlayer.SetId(this._roleId);
				localPlayer.SetLoverId(roleinfo.lover);
				localPlayer.SetLuckyPoints(roleinfo.invation_mask);
				localPlayer.SetInvitationCode(roleinfo.invation_code.getUTF8String());
				localPlayer.DisplayLevel((short)roleinfo.level);
				LocalPlayer.GetInstance().SetFirstCashAdded(roleinfo.is_first_cashadded == 1);
				Game.Instance.CurServerId = roleinfo.server_id;
				// The name and gender are saved to PlayerPrefs before the host data is updated.
				this.SaveHostPlayerPrefs();
				HostPlayerData.Current.ApplyRoleInfo(roleList_Re.roleinfo);
				PlayerIdMapper.GetInstance().ApplyRoleInfo(roleinfo);
			}
			// A handle other than -1 makes the client send type 82 with the same user id. The next
			// step waits for that reply.
			if (roleList_Re.handle != -1)
			{
				RoleList roleList = (RoleList)Protocol.Create(82);
				roleList.userid = roleList_Re.userid;
				this._glink.SendProtocol(roleList);
			}
			else if (this._roleInfo == null)
			{
				this.SetIsSelectingRole(true);
				PlayRoomScene.Enter();
			}
			else if (SessionController.GetInstance().GetRoleId() > 0L)
			{
				DebugLog.Log("current line id = {0}", new object[]
				{
					Game.Instance.CurLineId
				});
				// With a cached role and a valid id, the role is selected on the current line.
				RequestSender.SendSelectRole(SessionController.GetInstance().GetRoleId(), Game.Instance.CurLineId);
			}
			else
			{
				PlayRoomScene.Enter();
			}
			return HandleResult.OK;
		}
		private void SaveHostPlayerPrefs()
		{
			PlayerPrefs.SetString("HostPlayerName", LocalPlayer.GetInstance().DisplayName());
			PlayerPrefs.SetInt("HostPlayerGender", (int)LocalPlayer.GetInstance().CurrentGender());
			// PlayerPrefs.Save writes the two values to storage immediately, instead of waiting
			// for the application to quit.
			PlayerPrefs.Save();
		}
		private HandleResult OnCreateRoleRe(Protocol p)
		{
			DebugLog.Log("CreateRole_Re", new object[0]);
			CreateRole_Re createRole_Re = p as CreateRole_Re;
			DebugLog.Log("CreateRole_Re_retcode: " + createRole_Re.retcode, new object[0]);
			// On failure the error is shown and the role creation controller, if open, has Name()
			// called. FAILED is returned so the dispatcher logs it.
			if (createRole_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(createRole_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				RoleCreateController roleCreateController = UIControllerManager.GetUIController<RoleCreateController>("UIRoleCreateRoomController");
				if (roleCreateController != null)
				{
					roleCreateController.Name();
				}
				return HandleResult.FAILED;
			}
			// The new role becomes the selected role before the select request below, because
			// OnSelectRoleRe reads _roleId.
			this._roleId = createRole_Re.roleinfo.id;
			DebugLog.Log("Create Role: " + this._roleId, new object[0]);
			this._roleInfo = createRole_Re.roleinfo;
			Game.Instance.CurServerId = this._roleInfo.server_id;
			HostPlayerData.Current.ApplyRoleInfo(createRole_Re.roleinfo);
			HostPlayerData.Current.SetEquipment(createRole_Re.roleinfo.equipment);
			this.SetRoleCreateTime(TimeFormatter.FromUnixTime(createRole_Re.roleinfo.create_time));
			RoleCreateController roleCreateController2 = UIControllerManager.GetUIController("UIRoleCreateRoomController") as RoleCreateController;
			// The avatar is built from the created role's gender, and its equipment is loaded
			// before the role is selected.
			LocalPlayer.GetInstance().ActiveController(new AvatarBuilder((Gender)createRole_Re.roleinfo.gender));
			LocalPlayer.GetInstance().ActiveController().LoadInventory(createRole_Re.roleinfo.equipment);
			LocalPlayer.GetInstance().SetId(this._roleId);
			if (roleCreateController2 != null)
			{
				roleCreateController2.SetVisible(false);
			}
			DebugLog.Log("current line id = {0}", new object[]
			{
				Game.Instance.CurLineId
			});
			RequestSender.SendSelectRole(createRole_Re.roleinfo.id, Game.Instance.CurLineId);
			HallRoomPage.IsDemoActive(true);
			// The platform receives the creation time as Unix time, from the value just stored by
			// SetRoleCreateTime.
			ApiManager.PlatformApi.CreateRole(this._roleInfo.id, this._roleInfo.name.ToString(), Game.Instance.CurServerId, Game.Instance.CurServerName, TimeFormatter.ToUnixTime(this.GetRoleCreateTime()));
			return HandleResult.OK;
		}
		private HandleResult OnSelectRoleRe(Protocol p)
		{
			SelectRole_Re selectRole_Re = p as SelectRole_Re;
			// On failure, the channel type chooses between the Default and Notice popup styles. No
			// popup is shown without a platform object.
			if (selectRole_Re.retcode != 0)
			{
				Debug.Log("selectrole_re retcode: " + selectRole_Re.retcode);
				if (PlatformObject.GetInstance() != null)
				{
					ChannelType channelType = PlatformObject.GetInstance().GetChannelType();
					if (channelType == ChannelType.Inner)
					{
						SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(selectRole_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
					}
					else
					{
						SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(selectRole_Re.retcode), PopupMessage.MessageBoxStyle.Notice, true);
					}
				}
				return HandleResult.OK;
			}
			// A created role and one picked from the list both get here.
			Shop.Init(Template.Items<ShopItemTemplate>());
			ItemRegistry.GetInstance().SetHolder(LocalPlayer.GetInstance());
			ItemRegistry.GetInstance().Add(LocalPlayer.GetInstance());
			Debug.Log("Role Selected.");
			DebugLog.Log("p.auth.Count = {0}", new object[]
			{
				selectRole_Re.auth.Count
			});
			LocalPlayer.GetInstance().SetHasAuth(selectRole_Re.auth.Count > 0);
			// Type 72 asks to enter the world with _roleId, which was set earlier by the role list
			// or create role reply.
			EnterWorld enterWorld = (EnterWorld)Protocol.Create(72);
			enterWorld.roleid = this._roleId;
			this._glink.SendProtocol(enterWorld);
			Debug.Log("Set Host Role To:" + this._roleId);
			HostPlayerData.Current.SetCurrentRoleId(this._roleId);
			HostPlayerData.Shutdown();
			return HandleResult.OK;
		}
		private HandleResult OnEnterWorldRe(Protocol p)
		{
			EnterWorld_Re enterWorld_Re = p as EnterWorld_Re;
			// A failed enter returns FAILED without any UI. _isLoggedIn stays unchanged.
			if (enterWorld_Re.retcode != 0)
			{
				return HandleResult.FAILED;
			}
			DebugLog.Log("EnterWorld_Re", new object[0]);
			// The server time, inventory, goods, login info, arena music, faction data and tasks
			// are all requested before the hall is chosen.
			GetServerTime p2 = new GetServerTime();
			ProtocolSender.SendProtocol(p2);
			ProtocolSender.SendCommand(new InventoryGet());
			ProtocolSender.SendCommand(new PlayerGoodRequireList());
			Debug.Log("************************acquireLoginInfo");
			AcquireLoginInfo p3 = new AcquireLoginInfo();
			ProtocolSender.SendCommand(p3);
			Debug.Log("********Sycn Arena Musci : GetAllArenaMusic**********");
			RequestSender.SendGetAllArenaMusic();
			// A faction info request is sent only when the player has a club. The two exchange
			// requests below are sent in every case.
			if (LocalPlayer.GetInstance().ClubId() > 0L)
			{
				RequestSender.SendFactionInfo(LocalPlayer.GetInstance().ClubId(), 0);
			}
			RequestSender.SendRoleFactionEx();
			RequestSender.SendFactionEx();
			ProtocolSender.SendCommand(new GetTaskInfo());
			// Hall choice: when the tutorial is not skipped, or the level is at or below
			// freeHallLowLev, it is b. At or below pvpHallLowLev it is d, otherwise e. For
			// example, with limits 10 and 30 and the tutorial skipped, level 25 gives d.
			if (!TutorialManager.Instance().IsSkipTutorial() || LocalPlayer.GetInstance() == null || LocalPlayer.GetInstance().DisplayLevel() <= Config.Item<WaitHallConfig>().freeHallLowLev)
			{
				Game.Instance.HallType = HallKind.b;
			}
			else if (LocalPlayer.GetInstance().DisplayLevel() <= Config.Item<WaitHallConfig>().pvpHallLowLev)
			{
				Game.Instance.HallType = HallKind.d;
			}
			else
			{
				Game.Instance.HallType = HallKind.e;
			}
			// The room state takes the defaults of the hall just chosen (its first game mode).
			RoomState.GetInstance().SetDefaults();
			// In offline mode the local player is rebuilt from the stored host data, unless the
			// player is in the role creation room and not relogging, in which case the wait hall
			// opens.
			if (Game.Instance.NetworkState == NetworkState.Offline)
			{
				if (WorldBase.Current().WorldType() != WorldType.RoleCreateRoom || SysStatusController.CurrentStatus == SysStatusController.SysStatus.ReLogin)
				{
					this.SetIsGuest(false);
					PlayerBriefInfo playerBriefInfo = new PlayerBriefInfo();
					HostPlayerData.RoleRecord roleRecord = HostPlayerData.Current.GetOrCreateRole(this._roleId);
					playerBriefInfo.id = roleRecord.roleId;
					playerBriefInfo.name = new Octets(roleRecord.name);
					playerBriefInfo.level = roleRecord.level;
					playerBriefInfo.equipment = HostPlayerData.Current.BuildEquipmentInventory();
					LocalPlayer.GetInstance().InitFromBriefInfo(playerBriefInfo);
					PlayRoomScene.Enter();
				}
				else
				{
					UIControllerProvider.GetWaitHall().EnterHall();
				}
			}
			else
			{
				// In online mode the player info is fetched, and OnPlayerInfoReceived finishes the
				// scene choice.
				QueryGetPlayerInfo_Re.Instance.GetData(this.GetRoleId(), new Action<PlayerInfoEntry>(this.OnPlayerInfoReceived));
			}
			// The session counts as logged in from here on, whichever path was taken. This enables
			// the reconnect path in OnChallenge.
			this._isLoggedIn = true;
			if (LocalPlayer.GetInstance() != null)
			{
				// An invitation code is requested only when the player has none.
				if (ExtendedString.IsNullOrEmpty(LocalPlayer.GetInstance().InvitationCode()))
				{
					ProtocolSender.SendCommand(new RecommendGetInvationCode());
				}
				// The platform receives role info only in online mode.
				if (Game.Instance.NetworkState == NetworkState.Online)
				{
					Debug.Log("Send user data, serverid:" + Game.Instance.CurServerId);
					ApiManager.PlatformApi.SetRoleInfo(LocalPlayer.GetInstance().GetId(), LocalPlayer.GetInstance().DisplayName(), LocalPlayer.GetInstance().DisplayLevel(), LocalPlayer.GetInstance().VipLevel(), Game.Instance.CurServerId, Game.Instance.CurServerName, TimeFormatter.ToUnixTime(this.GetRoleCreateTime()));
				}
			}
			return HandleResult.OK;
		}
		private HandleResult OnCashFirstAddNotify(Protocol p)
		{
			CashFirstAddNotify cashFirstAddNotify = p as CashFirstAddNotify;
			Debug.Log("_OnProtocol_CashFirstAddNotify");
			// Sets the first-cash flag from the notify without reading any of its fields.
			LocalPlayer.GetInstance().SetFirstCashAdded(true);
			return HandleResult.OK;
		}
		private HandleResult OnDeleteRoleRe(Protocol p)
		{
			DeleteRole_Re deleteRole_Re = p as DeleteRole_Re;
			if (deleteRole_Re.retcode != 0)
			{
				return HandleResult.FAILED;
			}
			DebugLog.Log("Role Deleted.", new object[0]);
			// Only the id and the display name are reset. _roleInfo keeps the deleted role,
			// whereas ClearRoleSelection resets both.
			this._roleId = -1L;
			LocalPlayer.GetInstance().SetDisplayName("");
			return HandleResult.OK;
		}
		private HandleResult OnMigrateGuestRe(Protocol p)
		{
			Debug.Log("migrateguest_re");
			MigrateGuest_Re migrateGuest_Re = p as MigrateGuest_Re;
			// A failed migration returns FAILED, so the dispatcher logs it. Nothing else is done
			// here.
			if (migrateGuest_Re.retcode != 0)
			{
				return HandleResult.FAILED;
			}
			return HandleResult.OK;
		}
		private HandleResult OnRandomRoleNameRe(Protocol p)
		{
			Debug.Log("_OnProtocol_RandomRoleName_Re");
			RandomRoleName_Re randomRoleName_Re = p as RandomRoleName_Re;
			// Only the success or failure of the random name reply matters here. Other code can
			// read the name from the message bus.
			if (randomRoleName_Re.retcode != 0)
			{
				return HandleResult.FAILED;
			}
			return HandleResult.OK;
		}
		/// <summary>
		/// Clears both the id and the cached info, so the next role list reply sees no selected
		/// role.
		/// </summary>
		public void ClearRoleSelection()
		{
			this._roleId = -1L;
			this._roleInfo = null;
		}
		public long GetRoleId()
		{
			return this._roleId;
		}
		public GRoleInfo GetRoleInfo()
		{
			return this._roleInfo;
		}
		public DateTime GetRoleCreateTime()
		{
			return this._serverTimeLastLogin;
		}
		private void SetRoleCreateTime(DateTime ar)
		{
			this._serverTimeLastLogin = ar;
		}
		public bool GetIsSelectingRole()
		{
			return this._isMigratedAccount;
		}
		public void SetIsSelectingRole(bool ar)
		{
			this._isMigratedAccount = ar;
		}
		private HandleResult OnPlayerGoodRequireRe(Protocol p)
		{
			PlayerGoodRequire_Re playerGoodRequire_Re = p as PlayerGoodRequire_Re;
			// Only a successful reply fires the role-ready callbacks. An error shows a popup
			// instead.
			if (playerGoodRequire_Re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(playerGoodRequire_Re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.OK;
			}
			this.NotifyRoleReady();
			return HandleResult.OK;
		}
		private HandleResult OnPlayerGoodRequireListRe(Protocol p)
		{
			return HandleResult.OK;
		}
		/// <summary>
		/// Callbacks accumulate and this class never removes them, so registering the same handler
		/// twice makes it run twice.
		/// </summary>
		public void RegisterRoleReadyCallback(RoleReadyHandler ar)
		{
			this._roleReady += ar;
		}
		private void NotifyRoleReady()
		{
			if (this._roleReady != null)
			{
				this._roleReady();
			}
		}
		/// <summary>
		/// The friend handlers log the protocol and return FriendActionHelper's result, which the
		/// dispatcher uses for its error logging.
		/// </summary>
		private HandleResult OnFriendProtocol315(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnGetFriendsRe(p);
		}
		private HandleResult OnFriendProtocol332(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnGetContactListRe(p);
		}
		private HandleResult OnFriendProtocol330(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnGetBlackListRe(p);
		}
		private HandleResult OnFriendProtocol347(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnGetInterVoteRolesRe(p);
		}
		private HandleResult OnFriendProtocol350(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnGetDanceTogetherRolesRe(p);
		}
		private HandleResult OnFriendProtocol352(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnGetOnlineInterVoteRolesBasicInfoRe(p);
		}
		private HandleResult OnFriendProtocol354(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnGetOnlineDanceTogetherRolesBasicInfoRe(p);
		}
		private HandleResult OnFriendProtocol312(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnAddFriendRe(p);
		}
		private HandleResult OnFriendProtocol319(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnDelFriendRe(p);
		}
		private HandleResult OnFriendProtocol326(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnAddToBlackListRe(p);
		}
		private HandleResult OnFriendProtocol328(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnDelFromBlackListRe(p);
		}
		private HandleResult OnFriendProtocol313(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnFanUpdateNotify(p);
		}
		private HandleResult OnFriendProtocol317(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnGetFansRe(p);
		}
		private HandleResult OnFriendProtocol320(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnFriendStatus(p);
		}
		private HandleResult OnFriendProtocol340(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnFriendInviteRe(p);
		}
		private HandleResult OnFriendProtocol341(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnFriendInviteNotify(p);
		}
		private HandleResult OnFriendProtocol336(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnGetOnlineFriendsBasicInfoRe(p);
		}
		private HandleResult OnFriendProtocol186(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnGetPlayerBasicInfoRe(p);
		}
		private HandleResult OnFriendProtocol342(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnFriendShipUpdateNotify(p);
		}
		private HandleResult OnQueryPlayerInfo(Protocol p)
		{
			return QueryGetPlayerInfo_Re.Instance._HandleReceiveProtocol(p);
		}
		private HandleResult OnCoupleProtocolD(Protocol p)
		{
			Debug.Log(p);
			return CoupleManager.GetInstance().OnPlayerTokenGetRe(p);
		}
		private HandleResult OnTopTableGetRe(Protocol p)
		{
			Debug.Log("_OnProtocol_TopTableGet_Re");
			TopTableGet_Re topTableGet_Re = p as TopTableGet_Re;
			// Table id 8 is handled by the arena manager. Every other table goes to the rank
			// manager.
			if (topTableGet_Re.tableid == 8)
			{
				return ArenaManager.GetInstance().OnTopTableReply(p);
			}
			return RankManager.OnTopTableReceived(p);
		}
		private HandleResult OnFriendProtocol9001(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnGetLineFriendsInfoRe(p);
		}
		private HandleResult OnFriendProtocol9003(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnGetLineRolesInfoRe(p);
		}
		private HandleResult OnFriendProtocol9010(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnLineUserInviteBackRequestRe(p);
		}
		private HandleResult OnFriendProtocol9013(Protocol p)
		{
			Debug.Log(p);
			return FriendActionHelper.OnLineUserInviteNewJoinRequestRe(p);
		}
		private HandleResult OnLineFriendsRankRe(Protocol p)
		{
			Debug.Log(p);
			return RankManager.OnLineFriendsRankReceived(p);
		}
		private HandleResult OnStageSendChallengeLetterRe(Protocol p)
		{
			Debug.Log("recieve _OnProtocol_StageSendChallengeLetter_Re");
			return HandleResult.OK;
		}
		private HandleResult OnStageGetRankRe(Protocol p)
		{
			Debug.Log("recieve rank data:");
			StageGetRank_Re stageGetRank_Re = p as StageGetRank_Re;
			// The stage manager receives the ranks first. Then the chapter screen is told, if it
			// is open.
			StageManager.GetInstance().HandleStageRanks(stageGetRank_Re.stageid, stageGetRank_Re.ranks);
			ChapterController chapterController = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
			if (chapterController != null)
			{
				chapterController.OnStageRankReceived(p as StageGetRank_Re);
			}
			return HandleResult.OK;
		}
		private HandleResult OnStageFinishRankNotify(Protocol p)
		{
			Debug.Log("stage finish rank notify:");
			StageFinishRankNotify stageFinishRankNotify = p as StageFinishRankNotify;
			StageManager.GetInstance().HandleStageFinishRank(stageFinishRankNotify);
			return HandleResult.OK;
		}
		private HandleResult OnGetServerTimeRe(Protocol p)
		{
			GetServerTime_Re getServerTime_Re = p as GetServerTime_Re;
			// The server time and the client's Time.time are recorded together, both truncated to
			// int. For example, servertime 1000 and Time.time 12.7 store 1000 and 12.
			Game.Instance.LoginTimeServer = (int)getServerTime_Re.servertime;
			Game.Instance.LoginTimeClient = (int)Time.time;
			// The bias is reset to 0 with a limit of 100 on every server time reply. Then the
			// activity list and the online schedule are refreshed.
			Game.Instance.TimeBias = 0;
			Game.Instance.TimeBiasLimit = 100;
			ActivityManager.GetInstance().SendActivityListRequest();
			OnlineSchedule.ResetSchedule();
			return HandleResult.OK;
		}
		private HandleResult OnTermBeginNotify(Protocol p)
		{
			return TopicLottery.GetInstance().OnTermBeginNotify(p);
		}
		private HandleResult OnTermListResponse(Protocol p)
		{
			return TopicLottery.GetInstance().OnTermListResponse(p);
		}
		private HandleResult OnTermFinishNotify(Protocol p)
		{
			return TopicLottery.GetInstance().OnTermFinishNotify(p);
		}
		/// <summary>
		/// Looks up and runs the handler for the protocol's type, then publishes the protocol on
		/// the message bus. A null protocol returns FAILED without being published.
		/// </summary>
		public HandleResult DispatchProtocol(Protocol p)
		{
			if (p == null)
			{
				return HandleResult.FAILED;
			}
			int type = p.getProtocolType();
			ProtocolHandler handler;
			// An unknown type gets no handler and counts as OK. For example, type 999 is not in
			// the table, so it is simply published.
			if (!this._protocolProcessorMapping.TryGetValue(type, out handler))
			{
				handler = null;
			}
			HandleResult result = (handler == null) ? HandleResult.OK : handler(p);
			// FAILED results are logged except for type 34, so game data failures stay silent.
			if (result == HandleResult.FAILED && type != 34)
			{
				DebugLog.LogError("An Error occured: Protocol type={0}", new object[]
				{
					type.ToString()
				});
			}
			// Publishing happens after the handler and regardless of its result, so bus listeners
			// also see failed and unhandled protocols.
			MessageBus.Publish(p);
			return result;
		}
		private HandleResult OnGameDataSend(Protocol p)
		{
			GameDataSend gameDataSend = p as GameDataSend;
			if (gameDataSend == null)
			{
				return HandleResult.FAILED;
			}
			// The sequence is advanced before decoding, so game data that cannot be decoded still
			// counts.
			SequenceTracker.AdvanceSequence();
			Command command = Command.Decode(gameDataSend.data);
			if (command == null)
			{
				return HandleResult.FAILED;
			}
			// Returns the command dispatcher's result, which DispatchProtocol receives but does
			// not log for this type.
			return this._game.DispatchCommand(command);
		}
		public static SessionController GetInstance()
		{
			// Returns null until the first SessionController is constructed.
			return SessionController._instance;
		}
		private static void SetInstance(SessionController ar)
		{
			SessionController._instance = ar;
		}
		/// <summary>
		/// The kick popup buttons store 1 on confirm and 0 on cancel. OnKeyExchange copies this
		/// value into its reply.
		/// </summary>
		private static void OnKickConfirmed(MessageContext ar)
		{
			Game.Instance.BlKickUser = 1;
		}
		private static void OnKickCancelled(MessageContext ar)
		{
			Game.Instance.BlKickUser = 0;
		}
		private void OnPlayerInfoReceived(PlayerInfoEntry ar)
		{
			// The play room scene is entered unless the player is in the role creation room, is
			// not relogging and is not a guest. In that case the wait hall opens.
			if (WorldBase.Current().WorldType() != WorldType.RoleCreateRoom || SysStatusController.CurrentStatus == SysStatusController.SysStatus.ReLogin || this.GetIsGuest())
			{
				this.SetIsGuest(false);
				// The status is cleared to None except in client mode b.
				if (Game.Instance.ClientMode != ClientMode2.b)
				{
					SysStatusController.SetStatus(SysStatusController.SysStatus.None);
				}
				LocalPlayer.GetInstance().InitFromBriefInfo(ar.Info.playerinfo);
				PlayRoomScene.Enter();
			}
			else
			{
				UIControllerProvider.GetWaitHall().EnterHall();
			}
		}
		/// <summary>
		/// The values match notify.id in OnBabyAccessaryItemNotify. 1 picks the first notice text
		/// and 2 the second.
		/// </summary>
		private enum BabyItemSlot
		{
			FirstSlot = 1,
			SecondSlot = 2
		}
		public delegate void FactionCreatedHandler(Protocol p0);
		public delegate void FactionInfoHandler(Protocol p0);
		public delegate void FactionListHandler(Protocol p0);
		public delegate void FactionExchangeHandler(Protocol p0);
		public delegate void RoleFactionExchangeHandler(Protocol p0);
		public delegate void FactionLeftHandler(Protocol p0);
		public delegate void FactionDismissedHandler(Protocol p0);
		public delegate void FactionJoinedHandler(Protocol p0);
		public delegate void RoomLogicIdHandler(Protocol p0);
		public delegate void RoomTopicHandler(Protocol p0);
		public delegate void RoomBriefHandler(Protocol p0);
		public delegate void RoomEnteredHandler(Protocol p0);
		public delegate void InviteRoleListHandler(Protocol p0);
		public delegate void RoleReadyHandler();
		/// <summary>
		/// Signature of every entry in the dispatch table. A handler receives the base protocol and
		/// casts it to its own class.
		/// </summary>
		private delegate HandleResult ProtocolHandler(Protocol p0);
	}
}
