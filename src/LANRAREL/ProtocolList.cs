/*
 * Builds the mapping from wire type numbers to message classes by handing Protocol.Register one
 * newly constructed instance per number inside the static RegisterProtocols. ProtocolList declares
 * no fields, so the mapping lives wherever Protocol.Register stores it, and nothing here reads it
 * back. The numbers fall into blocks by feature: handshake and announcements at the bottom, then
 * roles, chat, player lookup, friends, mail, rooms, GM tools, factions, PVP, dating, babies,
 * arenas, tokens, and a few messages above 100000.
 */
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
/// <summary>
/// Holds the table that maps each wire type number to a prototype instance of the message class
/// that handles it.
/// </summary>
public class ProtocolList
{
	/// <summary>
	/// Empty constructor; RegisterProtocols is static, so nothing needs a ProtocolList instance
	/// before it is called.
	/// </summary>
	public ProtocolList()
	{
	}

	/// <summary>
	/// Registers one prototype per message type, so call this before any incoming message is
	/// decoded. Each number passed here must equal the PROTOCOL_TYPE and the first base-constructor
	/// argument of the class it is paired with. If they differ, that message is read with the wrong
	/// field layout. Registration order carries no meaning here; the list is not sorted, so search
	/// by number before adding an entry. Keep each number to a single class.
	/// </summary>
	public static void RegisterProtocols()
	{
		// Numbers are not contiguous and span very different ranges. They run from 0 up to 200202,
		// so the lookup has to be keyed by number, not by position.
		Protocol.Register(4422, new PVPZBAeraCloseNotify());
		// Requests and their "_Re" replies usually sit on adjacent numbers, for example 9111
		// BabyGet and 9112 BabyGet_Re. Both sides of a pair need registering for a round trip to
		// decode.
		Protocol.Register(9112, new BabyGet_Re());
		// StageGetRank_Re at 8894 answers StageGetRank at 8893; the challenge-letter pair
		// 8890/8891 and StageFinishRankNotify at 8892 fill the rest of this stage block.
		Protocol.Register(8894, new StageGetRank_Re());
		Protocol.Register(318, new DelFriend());
		Protocol.Register(91, new RandomRoleName());
		// 200202 is the highest number registered in this method; DisconnectResponse at 200201 and
		// ZentanixAccessTokenNotify at 200110 share the same 200xxx block.
		Protocol.Register(200202, new DisconnectKeyExchange());
		Protocol.Register(9012, new LineUserInviteNewJoinRequest());
		Protocol.Register(9200, new GetBlackShopSellItem());
		Protocol.Register(1210, new MarkReadMail_Re());
		// FactionTopRankAward_Re sits at 4248, two above this request rather than one, and 4247 is
		// not registered here, so a reply number cannot be found by adding 1.
		Protocol.Register(4246, new FactionTopRankAward());
		// Type 0 is taken by BINDER, so 0 cannot double as an "unset" type number for any other
		// message.
		Protocol.Register(0, new BINDER());
		// The chat family repeats a post, reply, receive triple: plain chat 146 to 148, room 149
		// to 151, small speaker 152 to 154, huge speaker 155 to 157, faction 158 to 160, then
		// MessageRecvSystem at 161.
		Protocol.Register(155, new MessagePostHugeSpeaker());
		// Baby messages span 9109 to 9156: list 9109/9110, get 9111/9112, delete 9113/9114 with
		// completion notice 9115, all-get 9127/9128, equipment 9140/9141, work info 9150/9151,
		// work cancel 9152/9153 with notices 9154 and 9155.
		Protocol.Register(9150, new BabyWorkInfoGet());
		Protocol.Register(1205, new SysPostMail());
		Protocol.Register(8893, new StageGetRank());
		Protocol.Register(9113, new BabyDelete());
		// Dating uses 8610 to 8620: attend 8612/8613, leave 8615/8616, room invite 8619/8620, and
		// one-way notices at 8610, 8611, 8614, 8617 and 8618.
		Protocol.Register(8613, new DatingAttend_Re());
		Protocol.Register(8202, new TopTableGet_Re());
		Protocol.Register(9117, new BabyAccessaryItemNotify());
		// The blacklist block runs 325 to 330: add 325/326, remove 327/328, list 329/330, with
		// GetContactList following at 331/332.
		Protocol.Register(329, new GetBlackList());
		Protocol.Register(4414, new PVPHallRankNotify());
		Protocol.Register(330, new GetBlackList_Re());
		Protocol.Register(9001, new GetLineFriendsInfo_Re());
		Protocol.Register(34, new GameDataSend());
		// Friend numbers pair add 311/312, get friends 314/315, get fans 316/317 and delete
		// 318/319, with one-way FanUpdateNotify at 313 and FriendStatus at 320.
		Protocol.Register(315, new GetFriends_Re());
		Protocol.Register(10008, new FactionTokenGet());
		Protocol.Register(602, new InviteRoleList_Re());
		// Faction numbers run 4201 to 4250 and mostly go request then _Re, for example create
		// 4201/4202, info 4203/4204, invite 4205/4206 followed by invite notice 4207; notices such
		// as 4211, 4212 and 4250 have no reply class.
		Protocol.Register(4203, new FactionInfo());
		Protocol.Register(4222, new FactionAppoint_Re());
		// Player lookups use 181 to 194: info 181/182, ID by name 183/184, basic info 185/186,
		// name by ID 187/188, good-require 189/190 with notice 191, position 193/194.
		Protocol.Register(188, new GetPlayerNameByID_Re());
		Protocol.Register(9154, new BabyWorkCancelNotify());
		Protocol.Register(162, new MessageGetOffline());
		Protocol.Register(1207, new DeleteMail());
		Protocol.Register(4235, new FactionMasterUpdateNotify());
		Protocol.Register(4296, new GetFactionFormerName_Re());
		Protocol.Register(342, new FriendShipUpdateNotify());
		Protocol.Register(1501, new GMBroadCast());
		// EnterWorld_Re is 144 while EnterWorld is 72, a gap of 72 rather than one, so a reply
		// number has to be read from this table, never worked out from its request.
		Protocol.Register(144, new EnterWorld_Re());
		Protocol.Register(10013, new UseGiftCard_Re());
		Protocol.Register(124, new AnnounceUserForbidInfo());
		// StatusAnnounce at 6 and RoleStatusAnnounce at 7 have no _Re counterpart in this method,
		// like OnlineAnnounce at 4 and GuestAnnounce at 17.
		Protocol.Register(6, new StatusAnnounce());
		Protocol.Register(551, new MatrixChallenge());
		Protocol.Register(346, new GetInterVoteRoles());
		Protocol.Register(9002, new GetLineRolesInfo());
		// The low numbers 1, 2 and 3 (Challenge, KeyExchange, Response) belong to the session
		// handshake and are registered like any other message.
		Protocol.Register(1, new Challenge());
		// Mail occupies 1200 to 1216 plus 1225: fetch 1200/1201, new-mail notice 1202, post
		// 1203/1204, system post 1205/1206, delete 1207/1208, mark read 1209/1210, attachment
		// 1215/1216; ObtainAllMailAttach at 1225 has no _Re registered here.
		Protocol.Register(1203, new PostMail());
		Protocol.Register(360, new GetFlowerReceivedInfos_Re());
		Protocol.Register(354, new GetOnlineDanceTogetherRolesBasicInfo_Re());
		Protocol.Register(4213, new FactionExpel());
		Protocol.Register(8891, new StageSendChallengeLetter_Re());
		Protocol.Register(20, new MigrateGuest_Re());
		Protocol.Register(4244, new FactionRecommend_Re());
		Protocol.Register(151, new MessageRecvRoom());
		Protocol.Register(9131, new BabyChangeGenderNotify());
		Protocol.Register(4250, new FactionApplyDenyNotify());
		Protocol.Register(9032, new ArenaGetRank());
		Protocol.Register(4227, new FactionEx());
		Protocol.Register(186, new GetPlayerBasicInfo_Re());
		Protocol.Register(92, new RandomRoleName_Re());
		// Role handling sits at 82 to 92: list 82/83, create 84/85, delete 86/87, undo delete
		// 88/89, random name 91/92, with SelectRole 70/71 and PlayerLogout 69 just below.
		Protocol.Register(70, new SelectRole());
		Protocol.Register(8120, new MultipleRateNotify());
		// MigrateGuest and its reply at 19/20 follow the guest numbers ServerMessage 11,
		// GuestResponse 12, GuestKeyExchange 13 and GuestAnnounce 17.
		Protocol.Register(19, new MigrateGuest());
		Protocol.Register(339, new FriendInvite());
		Protocol.Register(9003, new GetLineRolesInfo_Re());
		Protocol.Register(9126, new BabyTalentWingUnactivate_Re());
		Protocol.Register(4295, new GetFactionFormerName());
		Protocol.Register(9013, new LineUserInviteNewJoinRequest_Re());
		Protocol.Register(4420, new PVPZBAeraFinalRewardNotify());
		Protocol.Register(4243, new FactionRecommend());
		Protocol.Register(158, new MessagePostFaction());
		Protocol.Register(148, new MessageRecvChat());
		// ActivityGetList at 8716 is registered without any ActivityGetList_Re; ActivityListNotify
		// at 8700 is the only other activity message here.
		Protocol.Register(8716, new ActivityGetList());
		Protocol.Register(4210, new FactionApply_Re());
		Protocol.Register(10006, new PlayerTokenGet());
		Protocol.Register(4415, new PVPGetAeraRoleInfo());
		Protocol.Register(201, new GetServerTime_Re());
		Protocol.Register(353, new GetOnlineDanceTogetherRolesBasicInfo());
		Protocol.Register(88, new UndoDeleteRole());
		Protocol.Register(4, new OnlineAnnounce());
		Protocol.Register(4202, new FactionCreate_Re());
		Protocol.Register(9118, new BabyStage1UpgradeNotify());
		Protocol.Register(10009, new FactionTokenGet_Re());
		// Quiz messages occupy 9213, 9214, 9216 and 9217. These must match the PROTOCOL_TYPE
		// constants declared in the quiz message classes.
		Protocol.Register(9216, new QuizTermListGet());
		Protocol.Register(83, new RoleList_Re());
		Protocol.Register(165, new SystemNotify());
		Protocol.Register(9120, new BabyStage3UpgradeNotify());
		Protocol.Register(312, new AddFriend_Re());
		// WebResponse at 1000 and WebResponse_Re at 1001 follow the request then _Re numbering
		// even though the first name already reads as a response.
		Protocol.Register(1000, new WebResponse());
		Protocol.Register(1001, new WebResponse_Re());
		Protocol.Register(147, new MessagePostChat_Re());
		Protocol.Register(4204, new FactionInfo_Re());
		Protocol.Register(10014, new PlayerSendLove());
		Protocol.Register(4239, new FactionContributeNotify());
		Protocol.Register(163, new MessageGetOffline_Re());
		// GtPullFileGetToken_Re is 171 while GtPullFileGetToken is 167, four apart; GtTokenNotify
		// at 166 and GtCanPushFileWithoutToken at 168 sit close by.
		Protocol.Register(171, new GtPullFileGetToken_Re());
		Protocol.Register(4207, new FactionInviteNotify());
		Protocol.Register(152, new MessagePostSmallSpeaker());
		// PVP uses 4405 to 4416 and 4419 to 4422; operation 4406/4407, rank table 4412/4413 and
		// area role info 4415/4416 are request pairs, the others are notifications.
		Protocol.Register(4406, new PVPOperation());
		Protocol.Register(1406, new GetRoomIDByLogicID_Re());
		Protocol.Register(8610, new DatingActivityStartNotify());
		Protocol.Register(4234, new FactionAbdicate_Re());
		Protocol.Register(8603, new FindQualifiedFriends_Re());
		Protocol.Register(1504, new GMForbidRoleLogin());
		Protocol.Register(149, new MessagePostRoom());
		Protocol.Register(4230, new RoleFactionEx_Re());
		Protocol.Register(9140, new BabyEquipmentGet());
		Protocol.Register(1215, new ObtainMailAttach());
		Protocol.Register(37, new LineList());
		Protocol.Register(4419, new PVPZBQuinellaNotify());
		Protocol.Register(9132, new BabyModifyNameNotify());
		Protocol.Register(8863, new GetUserFillOrder_Re());
		Protocol.Register(4421, new PVPZBAeraOpenNotify());
		Protocol.Register(9033, new ArenaGetRank_Re());
		Protocol.Register(4221, new FactionAppoint());
		Protocol.Register(9214, new QuizTermFinishNotify());
		Protocol.Register(314, new GetFriends());
		Protocol.Register(1208, new DeleteMail_Re());
		Protocol.Register(86, new DeleteRole());
		Protocol.Register(313, new FanUpdateNotify());
		Protocol.Register(1065, new InvationPost());
		Protocol.Register(4232, new FactionQuery_Re());
		Protocol.Register(189, new PlayerGoodRequire());
		Protocol.Register(200, new GetServerTime());
		Protocol.Register(8612, new DatingAttend());
		Protocol.Register(13, new GuestKeyExchange());
		Protocol.Register(347, new GetInterVoteRoles_Re());
		Protocol.Register(317, new GetFans_Re());
		Protocol.Register(9201, new GetBlackShopSellItem_Re());
		Protocol.Register(8201, new TopTableGet());
		Protocol.Register(1068, new InvationAck());
		// GetLoverShare and its reply at 4504/4505 are the only messages in the 45xx range.
		Protocol.Register(4505, new GetLoverShare_Re());
		Protocol.Register(9141, new BabyEquipmentGet_Re());
		Protocol.Register(8602, new FindQualifiedFriends());
		Protocol.Register(9000, new GetLineFriendsInfo());
		Protocol.Register(4412, new PVPGetRankTable());
		Protocol.Register(1200, new FetchMail());
		Protocol.Register(1225, new ObtainAllMailAttach());
		Protocol.Register(153, new MessagePostSmallSpeaker_Re());
		Protocol.Register(82, new RoleList());
		Protocol.Register(8700, new ActivityListNotify());
		Protocol.Register(69, new PlayerLogout());
		Protocol.Register(2, new KeyExchange());
		Protocol.Register(123, new AnnounceRoleForbidInfo());
		Protocol.Register(156, new MessagePostHugeSpeaker_Re());
		Protocol.Register(1402, new GetRoomList_Re());
		Protocol.Register(4209, new FactionApply());
		Protocol.Register(71, new SelectRole_Re());
		// PlayerBehaviorPost at 3301 and this notice at 3302 are the only messages in the 33xx
		// range.
		Protocol.Register(3302, new PlayerBehaviorNotify());
		Protocol.Register(4407, new PVPOperation_Re());
		Protocol.Register(4201, new FactionCreate());
		Protocol.Register(184, new GetPlayerIDByName_Re());
		Protocol.Register(9128, new BabyAllGet_Re());
		Protocol.Register(9004, new GetLineFriendsRank());
		Protocol.Register(4217, new FactionUpgrade());
		Protocol.Register(8614, new DatingMatchedNotify());
		Protocol.Register(316, new GetFans());
		Protocol.Register(9114, new BabyDelete_Re());
		Protocol.Register(8920, new AppValidateReceipt());
		Protocol.Register(190, new PlayerGoodRequire_Re());
		Protocol.Register(8862, new GetUserFillOrder());
		Protocol.Register(9217, new QuizTermListGet_Re());
		Protocol.Register(4219, new FactionAnnounce());
		Protocol.Register(8960, new CashFirstAddNotify());
		// MultipleRateInfosNotify at 10005 and MultipleRateNotify at 8120 have similar names but
		// separate numbers and classes, so each must be registered on its own.
		Protocol.Register(10005, new MultipleRateInfosNotify());
		Protocol.Register(4248, new FactionTopRankAward_Re());
		Protocol.Register(4218, new FactionUpgrade_Re());
		Protocol.Register(9111, new BabyGet());
		Protocol.Register(8616, new DatingLeave_Re());
		Protocol.Register(349, new GetDanceTogetherRoles());
		Protocol.Register(4233, new FactionAbdicate());
		Protocol.Register(4205, new FactionInvite());
		Protocol.Register(9125, new BabyTalentWingUnactivate());
		Protocol.Register(9156, new BabyTalentWingUnactivateNotify());
		Protocol.Register(4413, new PVPGetRankTable_Re());
		Protocol.Register(4224, new FactionDismiss_Re());
		Protocol.Register(359, new GetFlowerReceivedInfos());
		Protocol.Register(9038, new GetEachArenaChampion_Re());
		Protocol.Register(9152, new BabyWorkCancel());
		Protocol.Register(4216, new FactionLeave_Re());
		Protocol.Register(8611, new DatingActivityEndNotify());
		Protocol.Register(4226, new FactionList_Re());
		// KeepAlive is registered like every other message; a missing entry here means that number
		// has no prototype in this table.
		Protocol.Register(90, new KeepAlive());
		Protocol.Register(1202, new NewMailNotify());
		// WedRoomInvite at 7101 is the only message registered in the 7xxx range, and no reply
		// class is registered for it.
		Protocol.Register(7101, new WedRoomInvite());
		Protocol.Register(325, new AddToBlackList());
		Protocol.Register(8892, new StageFinishRankNotify());
		Protocol.Register(554, new PasswdOutdate());
		Protocol.Register(200201, new DisconnectResponse());
		Protocol.Register(185, new GetPlayerBasicInfo());
		Protocol.Register(340, new FriendInvite_Re());
		Protocol.Register(327, new DelFromBlackList());
		// GM messages occupy 1501 to 1509: broadcast 1501, chat ban 1502/1503, login ban
		// 1504/1505, hide 1508/1509; 1506 and 1507 are not registered here.
		Protocol.Register(1503, new GMForbidRoleChat_Re());
		Protocol.Register(12, new GuestResponse());
		Protocol.Register(656, new GetServerMusicTopDancers_Re());
		Protocol.Register(341, new FriendInviteNotify());
		Protocol.Register(9202, new DecBlackShopSellItem());
		Protocol.Register(3, new Response());
		Protocol.Register(17, new GuestAnnounce());
		Protocol.Register(89, new UndoDeleteRole_Re());
		Protocol.Register(1062, new RoomInviteRequest());
		Protocol.Register(4212, new FactionJoinNotify());
		Protocol.Register(11, new ServerMessage());
		Protocol.Register(1067, new InvationRequest());
		Protocol.Register(601, new InviteRoleList());
		Protocol.Register(168, new GtCanPushFileWithoutToken());
		Protocol.Register(1509, new GMHide_Re());
		Protocol.Register(8617, new DatingCancelNotify());
		Protocol.Register(10007, new PlayerTokenGet_Re());
		Protocol.Register(9129, new BabyWorkFinishNotify());
		Protocol.Register(159, new MessagePostFaction_Re());
		// The two faction rename broadcasts take 4294 and 4298, on either side of
		// GetFactionFormerName at 4295/4296.
		Protocol.Register(4298, new BroadCastFactionModifyTitleName());
		Protocol.Register(9119, new BabyStage2UpgradeNotify());
		Protocol.Register(9005, new GetLineFriendsRank_Re());
		Protocol.Register(1407, new GetRoomLogicIDByID());
		Protocol.Register(160, new MessageRecvFaction());
		Protocol.Register(331, new GetContactList());
		Protocol.Register(1201, new FetchMail_Re());
		Protocol.Register(1405, new GetRoomIDByLogicID());
		Protocol.Register(194, new GetPlayerPosition_Re());
		// Arena numbers run 9031 to 9040: finish notice 9031, rank 9032/9033, champion 9037/9038,
		// music 9039/9040.
		Protocol.Register(9031, new ArenaFinishRankNotify());
		Protocol.Register(9153, new BabyWorkCancel_Re());
		Protocol.Register(9155, new BabyWorkExpDeltaNotify());
		Protocol.Register(72, new EnterWorld());
		Protocol.Register(10016, new PlayerSendLoveNotify());
		Protocol.Register(355, new FriendSendFlowers());
		Protocol.Register(9010, new LineUserInviteBackRequest_Re());
		Protocol.Register(9037, new GetEachArenaChampion());
		Protocol.Register(350, new GetDanceTogetherRoles_Re());
		Protocol.Register(187, new GetPlayerNameByID());
		Protocol.Register(8615, new DatingLeave());
		Protocol.Register(9110, new BabyListGet_Re());
		Protocol.Register(4228, new FactionEx_Re());
		Protocol.Register(8619, new DatingRoomInvite());
		Protocol.Register(1066, new InvationPost_Re());
		Protocol.Register(8618, new DatingTimeEndNotify());
		Protocol.Register(9115, new BabyDeleteCompleteNotify());
		Protocol.Register(9151, new BabyWorkInfoGet_Re());
		Protocol.Register(10015, new PlayerSendLove_Re());
		Protocol.Register(319, new DelFriend_Re());
		Protocol.Register(4223, new FactionDismiss());
		Protocol.Register(335, new GetOnlineFriendsBasicInfo());
		Protocol.Register(311, new AddFriend());
		Protocol.Register(161, new MessageRecvSystem());
		Protocol.Register(4405, new PVPPKNotify());
		Protocol.Register(328, new DelFromBlackList_Re());
		Protocol.Register(4211, new FactionApplyNotify());
		Protocol.Register(84, new CreateRole());
		Protocol.Register(183, new GetPlayerIDByName());
		Protocol.Register(3301, new PlayerBehaviorPost());
		Protocol.Register(351, new GetOnlineInterVoteRolesBasicInfo());
		Protocol.Register(1410, new GetRoomBriefInfo());
		Protocol.Register(1216, new ObtainMailAttach_Re());
		Protocol.Register(182, new GetPlayerInfo_Re());
		Protocol.Register(4504, new GetLoverShare());
		Protocol.Register(8890, new StageSendChallengeLetter());
		Protocol.Register(9040, new GetAllArenaMusic_Re());
		// RoomInvite 1600/1601 is a separate pair from RoomInviteRequest at 1062 and the
		// invitation messages at 1065 to 1068.
		Protocol.Register(1601, new RoomInvite_Re());
		Protocol.Register(181, new GetPlayerInfo());
		Protocol.Register(4206, new FactionInvite_Re());
		Protocol.Register(4214, new FactionExpel_Re());
		Protocol.Register(8921, new AppValidateReceipt_Re());
		Protocol.Register(4225, new FactionList());
		Protocol.Register(8620, new DatingRoomInvite_Re());
		Protocol.Register(4245, new FactionRecommendNotify());
		Protocol.Register(9109, new BabyListGet());
		// Room lookups use 1401 to 1411: list 1401/1402, ID by logic ID 1405/1406, logic ID by ID
		// 1407/1408, brief info 1410/1411.
		Protocol.Register(1401, new GetRoomList());
		Protocol.Register(1408, new GetRoomLogicIDByID_Re());
		Protocol.Register(326, new AddToBlackList_Re());
		Protocol.Register(87, new DeleteRole_Re());
		Protocol.Register(146, new MessagePostChat());
		Protocol.Register(9203, new DecBlackShopSellItem_Re());
		// Type 16 is taken by COMPRESSBINDER, next to BINDER at 0.
		Protocol.Register(16, new COMPRESSBINDER());
		Protocol.Register(4238, new FactionSignIn_Re());
		Protocol.Register(7, new RoleStatusAnnounce());
		Protocol.Register(4215, new FactionLeave());
		Protocol.Register(1505, new GMForbidRoleLogin_Re());
		Protocol.Register(4294, new BroadCastFactionModifyName());
		Protocol.Register(1508, new GMHide());
		Protocol.Register(1600, new RoomInvite());
		Protocol.Register(655, new GetServerMusicTopDancers());
		Protocol.Register(1209, new MarkReadMail());
		Protocol.Register(557, new SendAddictionControl());
		Protocol.Register(1411, new GetRoomBriefInfo_Re());
		Protocol.Register(652, new MusicTopDancersNotify());
		Protocol.Register(157, new MessageRecvHugeSpeaker());
		Protocol.Register(4229, new RoleFactionEx());
		Protocol.Register(150, new MessagePostRoom_Re());
		// The numbers from 100000 up (ClientCloseSession, ZentanixAccessTokenNotify,
		// DisconnectResponse, DisconnectKeyExchange) still take a plain int; each must still fit
		// in int.
		Protocol.Register(100001, new ClientCloseSession());
		Protocol.Register(4231, new FactionQuery());
		Protocol.Register(193, new GetPlayerPosition());
		Protocol.Register(4220, new FactionAnnounce_Re());
		Protocol.Register(10012, new UseGiftCard());
		Protocol.Register(9127, new BabyAllGet());
		Protocol.Register(9213, new QuizTermBeginNotify());
		Protocol.Register(336, new GetOnlineFriendsBasicInfo_Re());
		Protocol.Register(4237, new FactionSignIn());
		Protocol.Register(352, new GetOnlineInterVoteRolesBasicInfo_Re());
		Protocol.Register(356, new FriendSendFlowers_Re());
		// DebugCommand at 10010 sits among the 100xx token, gift card and send-love messages and
		// has no reply class registered.
		Protocol.Register(10010, new DebugCommand());
		Protocol.Register(1206, new SysPostMail_Re());
		Protocol.Register(9133, new BabyCreateNotify());
		Protocol.Register(8980, new WebTouchRewardNotify());
		Protocol.Register(1204, new PostMail_Re());
		Protocol.Register(200110, new ZentanixAccessTokenNotify());
		Protocol.Register(9130, new BabyChangeAstrologyNotify());
		Protocol.Register(191, new PlayerGoodRequireNotify());
		Protocol.Register(10022, new GameOrderIdNotify());
		Protocol.Register(9009, new LineUserInviteBackRequest());
		Protocol.Register(154, new MessageRecvSmallSpeaker());
		Protocol.Register(332, new GetContactList_Re());
		Protocol.Register(320, new FriendStatus());
		Protocol.Register(4416, new PVPGetAeraRoleInfo_Re());
		Protocol.Register(166, new GtTokenNotify());
		Protocol.Register(85, new CreateRole_Re());
		Protocol.Register(1502, new GMForbidRoleChat());
		// ErrorInfo takes 5, inside the 1 to 7 block of handshake and announcement messages.
		Protocol.Register(5, new ErrorInfo());
		Protocol.Register(167, new GtPullFileGetToken());
		// Last registration; RegisterProtocols returns nothing, so a caller gets no result to
		// check whether every entry went in.
		Protocol.Register(9039, new GetAllArenaMusic());
	}

}

} // LANRAREL
