/*
 * Turns game actions into network requests: each sending method fills one request object from its
 * arguments and hands it to ProtocolSender, through either SendProtocol or SendCommand. Values are
 * read at send time from shared singletons such as LocalPlayer, NetworkSession, BuffManager,
 * TaskManager and Config; the class keeps no state of its own. Flags become 0/1 bytes or sbytes,
 * and enums are cast to the integer width of their field. Most room actions share one RoomOperate
 * type told apart by an oper code, with values placed in numbered argument slots or marshalled
 * into an OctetsStream. A few methods only fill in defaults and delegate to another sender.
 */
namespace DanceGame
{
	/// <summary>
	/// Builds and sends client requests to the server. Most requests stamp roleid with the local
	/// player's id, read fresh through LocalPlayer.GetInstance() on each call. Requests that go
	/// through SendCommand never set a roleid here.
	/// </summary>
	internal static  class RequestSender
	{
		/// <summary>
		/// The requestType enum is sent as its int value in client_data. The target fields name
		/// whose baby is requested, and roleid names the local player making the request.
		/// </summary>
		public static void SendBabyGet(long targetRoleId, long targetBabyId, BabyRequestType requestType)
		{
			UnityEngine.Debug.Log("BabyGet");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.BabyGet
			{
				target_roleid = targetRoleId,
				target_babyid = targetBabyId,
				client_data = (int)requestType,
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId()
			});
		}

		/// <summary>
		/// client_data is fixed at 0. Unlike SendBabyGet, no roleid is assigned here, so that field
		/// keeps the protocol object's default.
		/// </summary>
		public static void SendBabyListGet(long targetRoleId)
		{
			UnityEngine.Debug.Log("BabyListGet");
			global::LANRAREL.BabyListGet babyListGet = new global::LANRAREL.BabyListGet();
			babyListGet.target_roleid = targetRoleId;
			babyListGet.client_data = 0;
			global::Gameplay.ProtocolSender.SendProtocol(babyListGet);
		}

		/// <summary>
		/// Same request as the one-argument overload, but the caller chooses client_data. This
		/// overload also leaves roleid unassigned.
		/// </summary>
		public static void SendBabyListGet(long targetRoleId, int clientData)
		{
			UnityEngine.Debug.Log("BabyListGet");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.BabyListGet
			{
				target_roleid = targetRoleId,
				client_data = clientData
			});
		}

		/// <summary>
		/// Unlike most senders in this class, roleid comes from the argument rather than from
		/// LocalPlayer, so the caller decides whose babies are requested.
		/// </summary>
		public static void SendBabyAllGet(long roleId, int clientData)
		{
			UnityEngine.Debug.Log("BabyAllGet");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.BabyAllGet
			{
				roleid = roleId,
				client_data = clientData
			});
		}

		/// <summary>
		/// The bool becomes a byte flag: true sends 1 and false sends 0.
		/// </summary>
		public static void SendBabyDelete(long babyId, bool deleteBaby)
		{
			UnityEngine.Debug.Log("BabyDelete");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.BabyDelete
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				babyid = babyId,
				bdelete = (byte)((!deleteBaby) ? 0 : 1)
			});
		}

		/// <summary>
		/// client_data is fixed at 0. The sbyte overload below lets the caller choose it, and
		/// SendBabyEquipmentGetDefault fixes it at 5.
		/// </summary>
		public static void SendBabyEquipmentGet(long targetRoleId, long targetBabyId)
		{
			UnityEngine.Debug.Log("BabyEquipmentGet");
			global::LANRAREL.BabyEquipmentGet babyEquipmentGet = new global::LANRAREL.BabyEquipmentGet();
			babyEquipmentGet.roleid = global::Gameplay.LocalPlayer.GetInstance().GetId();
			babyEquipmentGet.target_roleid = targetRoleId;
			babyEquipmentGet.target_babyid = targetBabyId;
			babyEquipmentGet.client_data = 0;
			global::Gameplay.ProtocolSender.SendProtocol(babyEquipmentGet);
		}

		/// <summary>
		/// Identical to the two-argument overload except that client_data comes from the caller.
		/// </summary>
		public static void SendBabyEquipmentGet(long targetRoleId, long targetBabyId, sbyte clientData)
		{
			UnityEngine.Debug.Log("BabyEquipmentGet");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.BabyEquipmentGet
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				target_roleid = targetRoleId,
				target_babyid = targetBabyId,
				client_data = clientData
			});
		}

		/// <summary>
		/// Same request as the overloads above, with client_data fixed at 5 instead of being passed
		/// in.
		/// </summary>
		public static void SendBabyEquipmentGetDefault(long targetRoleId, long targetBabyId)
		{
			UnityEngine.Debug.Log("BabyEquipmentGet");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.BabyEquipmentGet
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				target_roleid = targetRoleId,
				target_babyid = targetBabyId,
				client_data = 5
			});
		}

		/// <summary>
		/// client_data is fixed at 0. The two-argument overload lets the caller set it.
		/// </summary>
		public static void SendBabyWorkInfoGet(long babyId)
		{
			UnityEngine.Debug.Log("BabyWorkInfoGet");
			global::LANRAREL.BabyWorkInfoGet babyWorkInfoGet = new global::LANRAREL.BabyWorkInfoGet();
			babyWorkInfoGet.babyid = babyId;
			babyWorkInfoGet.client_data = 0;
			babyWorkInfoGet.roleid = global::Gameplay.LocalPlayer.GetInstance().GetId();
			global::Gameplay.ProtocolSender.SendProtocol(babyWorkInfoGet);
		}

		/// <summary>
		/// Same as the one-argument overload except for the caller-supplied client_data.
		/// </summary>
		public static void SendBabyWorkInfoGet(long babyId, int clientData)
		{
			UnityEngine.Debug.Log("BabyWorkInfoGet");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.BabyWorkInfoGet
			{
				babyid = babyId,
				client_data = clientData,
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId()
			});
		}

		/// <summary>
		/// wing is cast to byte for unactive_wing, so only its low 8 bits are sent: 257 goes out as
		/// 1. The log line shows the unconverted int.
		/// </summary>
		public static void SendBabyTalentWingUnactivate(long babyId, int wing)
		{
			UnityEngine.Debug.Log("BabyTalentWingUnactivate:" + wing);
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.BabyTalentWingUnactivate
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				babyid = babyId,
				unactive_wing = (byte)wing
			});
		}

		public static void LogBabyPortraitAction(long babyId, int action, sbyte flag)
		{
			UnityEngine.Debug.Log("BabyPortraitActionOper");
		}

		/// <summary>
		/// Goes through SendCommand, so no roleid is set. number is cast to byte, so values wrap
		/// modulo 256: 300 is sent as 44.
		/// </summary>
		public static void SendAddBuffPoint(int itemId, int number)
		{
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.AddBuffPoint
			{
				itemid = itemId,
				number = (byte)number
			});
		}

		/// <summary>
		/// The request has no fields to fill; creating it and sending it is the whole call.
		/// </summary>
		public static void SendArenaObtainNotDrawReward()
		{
			global::LANRAREL.ArenaObtainNotDrawReward arenaObtainNotDrawReward = new global::LANRAREL.ArenaObtainNotDrawReward();
			global::Gameplay.ProtocolSender.SendCommand(arenaObtainNotDrawReward);
		}

		/// <summary>
		/// serverid comes from the current network session's ProfileIndex(), read on each call, not
		/// from an argument.
		/// </summary>
		public static void SendGetEachArenaChampion()
		{
			UnityEngine.Debug.Log("*****ArenaGetEachChampion : Get Champion *****");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.GetEachArenaChampion
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				serverid = global::Gameplay.NetworkSession.Instance().ProfileIndex()
			});
		}

		/// <summary>
		/// Both ids are assigned before logging, so the log line shows exactly the values that are
		/// sent.
		/// </summary>
		public static void SendGetAllArenaMusic()
		{
			global::LANRAREL.GetAllArenaMusic getAllArenaMusic = new global::LANRAREL.GetAllArenaMusic();
			getAllArenaMusic.roleid = global::Gameplay.LocalPlayer.GetInstance().GetId();
			getAllArenaMusic.serverid = global::Gameplay.NetworkSession.Instance().ProfileIndex();
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"Send get all Arena music:, roleid:",
				getAllArenaMusic.roleid,
				",subserver:",
				getAllArenaMusic.serverid
			}));
			global::Gameplay.ProtocolSender.SendProtocol(getAllArenaMusic);
		}

		/// <summary>
		/// The bool is sent as an sbyte, 1 for multi-stage and 0 otherwise, next to the stage id.
		/// </summary>
		public static void SendStageSelect(int stageId, bool isMultiStage)
		{
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.StageSelect
			{
				isMultiStage = (sbyte)((!isMultiStage) ? 0 : 1),
				stageid = stageId
			});
		}

		public static void SendStageObtainNotDrawReward()
		{
			global::LANRAREL.StageObtainNotDrawReward stageItemReward = new global::LANRAREL.StageObtainNotDrawReward();
			global::Gameplay.ProtocolSender.SendCommand(stageItemReward);
		}

		/// <summary>
		/// As with SendAddBuffPoint, number is truncated to a byte, so 256 is sent as 0.
		/// </summary>
		public static void SendStageAddPoint(int itemId, int number)
		{
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.StageAddPoint
			{
				itemid = itemId,
				number = (byte)number
			});
		}

		/// <summary>
		/// star_type is the badge enum narrowed to a byte and then reduced modulo 3, so it always
		/// lands in 0–2.
		/// </summary>
		public static void SendStageObtainStarReward(global::Metadata.SubChapterTemplate.BadgeType badgeType, int starCount)
		{
			global::LANRAREL.StageObtainStarReward stageObtainStarReward = new global::LANRAREL.StageObtainStarReward();
			stageObtainStarReward.reward_star_num = starCount;
			stageObtainStarReward.star_type = (byte)badgeType;
			// Worked example: a badge whose value is 4 becomes 4 % 3 = 1, and 3 becomes 0. Because
			// the byte cast happens first, an underlying value of 260 is narrowed to 4 and then
			// sent as 1.
			stageObtainStarReward.star_type = (byte)(stageObtainStarReward.star_type % 3);
			global::Gameplay.ProtocolSender.SendCommand(stageObtainStarReward);
		}

		/// <summary>
		/// The caller's page is sent one higher: page 0 goes out as 1. The two-argument overload
		/// below sends page unchanged and sets no server_id, so callers must know which numbering
		/// each overload expects.
		/// </summary>
		public static void SendFactionList(int page, int pageCount, int serverId)
		{
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionList
			{
				page = page + 1,
				pagecount = pageCount,
				server_id = serverId,
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId()
			});
		}

		/// <summary>
		/// Creates a faction and sends its officer titles in the same request. A null titles array
		/// throws at titles.Length before anything is sent.
		/// </summary>
		public static void SendFactionCreateWithTitles(string factionName, string simpleName, string[] titles)
		{
			global::LANRAREL.FactionCreate factionCreate = new global::LANRAREL.FactionCreate();
			factionCreate.roleid = global::Gameplay.LocalPlayer.GetInstance().GetId();
			// The vector is created before the loop, so an array holding only empty strings still
			// sends an empty title list rather than none.
			factionCreate.faction_officer_title_vec = new global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.GFactionOfficerTitle>();
			for (int index = 0; index < titles.Length; index++)
			{
				// Null and empty entries are skipped, but title_index still comes from the array
				// position plus one. For example, ["A", "", "C"] sends indexes 1 and 3, and
				// nothing for 2.
				if (!string.IsNullOrEmpty(titles[index]))
				{
					factionCreate.faction_officer_title_vec.Add(new global::LANRAREL.Rpcdata.GFactionOfficerTitle
					{
						title_index = (byte)(index + 1),
						title_str = new global::LANRAREL.Common.Octets(titles[index])
					});
				}
			}
			factionCreate.factionname = new global::LANRAREL.Common.Octets(factionName);
			factionCreate.factionsimplename = new global::LANRAREL.Common.Octets(simpleName);
			global::Gameplay.ProtocolSender.SendProtocol(factionCreate);
		}

		/// <summary>
		/// The bool is mapped to an sbyte 1/0 for only_basic. The overload taking an sbyte passes
		/// the caller's value through unchanged.
		/// </summary>
		public static void SendFactionInfo(long factionId, bool onlyBasic)
		{
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionInfo
			{
				factionid = factionId,
				only_basic = (sbyte)((!onlyBasic) ? 0 : 1),
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId()
			});
		}

		/// <summary>
		/// Sent through SendCommand with only the amount; no roleid is set here.
		/// </summary>
		public static void SendFactionContribute(int contribution)
		{
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.FactionContribute
			{
				contribute = contribution
			});
		}

		/// <summary>
		/// The announcement is run through WordFilter.Censor before it is wrapped in Octets.
		/// SendFactionAnnounce2 sends the same request type without filtering.
		/// </summary>
		public static void SendFactionAnnounce(string announcement)
		{
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionAnnounce
			{
				announce = new global::LANRAREL.Common.Octets(global::ActivityControllers.WordFilter.Censor(announcement)),
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId()
			});
		}

		/// <summary>
		/// The censored text replaces message, and the call goes through SendHugeSpeakerMessage.
		/// special picks SpeakerType.Special; otherwise SpeakerType.Huge is used.
		/// </summary>
		public static void SendFilteredHugeSpeaker(string message, bool special)
		{
			message = global::ActivityControllers.WordFilter.Censor(message);
			SendHugeSpeakerMessage(message, (!special) ? global::ActivityControllers.SpeakerType.Huge : global::ActivityControllers.SpeakerType.Special);
		}

		/// <summary>
		/// Each dictionary entry becomes one title, with the ClubTitle key cast to byte as
		/// title_index. Entries are added in the dictionary's enumeration order. Empty strings are
		/// not skipped here, unlike SendFactionCreateWithTitles, and an empty dictionary sends an
		/// empty vector.
		/// </summary>
		public static void SendFactionModifyTitleNames(global::System.Collections.Generic.Dictionary<global::Metadata.ClubTitle, string> titles)
		{
			global::LANRAREL.FactionModifyTitleName factionModifyTitleName = new global::LANRAREL.FactionModifyTitleName();
			factionModifyTitleName.faction_officer_title_vec = new global::LANRAREL.Common.RpcDataVector<global::LANRAREL.Rpcdata.GFactionOfficerTitle>();
			foreach (global::System.Collections.Generic.KeyValuePair<global::Metadata.ClubTitle, string> keyValuePair in titles)
			{
				factionModifyTitleName.faction_officer_title_vec.Add(new global::LANRAREL.Rpcdata.GFactionOfficerTitle
				{
					title_index = (byte)keyValuePair.Key,
					title_str = new global::LANRAREL.Common.Octets(keyValuePair.Value)
				});
			}
			global::Gameplay.ProtocolSender.SendCommand(factionModifyTitleName);
		}

		/// <summary>
		/// Both the full name and the short name are sent together through SendCommand; neither
		/// string is filtered here.
		/// </summary>
		public static void SendFactionModifyName(string factionName, string simpleName)
		{
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.FactionModifyName
			{
				new_faction_name = new global::LANRAREL.Common.Octets(factionName),
				new_faction_simplename = new global::LANRAREL.Common.Octets(simpleName)
			});
		}

		public static void SendFactionSignIn()
		{
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionSignIn
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId()
			});
		}

		/// <summary>
		/// Looks factions up by name. serverId and pageCount come from the caller, and the name is
		/// wrapped in Octets without filtering.
		/// </summary>
		public static void SendFactionQuery(string factionName, int pageCount, int serverId)
		{
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionQuery
			{
				factionname = new global::LANRAREL.Common.Octets(factionName),
				pagecount = pageCount,
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				serverid = serverId
			});
		}

		public static void SendFactionTopRankAward()
		{
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionTopRankAward
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId()
			});
		}

		/// <summary>
		/// recommend_roleid is the role being recommended; roleid is the local player sending the
		/// recommendation.
		/// </summary>
		public static void SendFactionRecommend(long recommendRoleId)
		{
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionRecommend
			{
				recommend_roleid = recommendRoleId,
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId()
			});
		}

		/// <summary>
		/// Asks for the earlier names of the given faction. The faction id is also written to the
		/// log.
		/// </summary>
		public static void SendGetFactionFormerName(long factionId)
		{
			UnityEngine.Debug.Log("Send Former Name Request for " + factionId);
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.GetFactionFormerName
			{
				faction_id = factionId,
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId()
			});
		}

		/// <summary>
		/// chat_type 1 is used for a plain message. The WithTimeout variant of each chat sender
		/// uses chat_type 2 and adds a token_timeout flag; the same pattern repeats for private,
		/// speaker and faction chat.
		/// </summary>
		public static void SendRoomChatMessage(string content)
		{
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.MessagePostRoom
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				chat_type = 1,
				content = new global::LANRAREL.Common.Octets(content)
			});
		}

		/// <summary>
		/// Null or empty content becomes a parameterless Octets instead of being passed to the
		/// string constructor. timeout becomes an sbyte 1/0 in token_timeout.
		/// </summary>
		public static void SendRoomChatMessageWithTimeout(bool timeout, string content)
		{
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.MessagePostRoom
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				chat_type = 2,
				content = ((!string.IsNullOrEmpty(content)) ? new global::LANRAREL.Common.Octets(content) : new global::LANRAREL.Common.Octets()),
				token_timeout = (sbyte)((!timeout) ? 0 : 1)
			});
		}

		/// <summary>
		/// toName picks the recipient by name, not by id. Both strings are wrapped in Octets
		/// unchanged.
		/// </summary>
		public static void SendChatMessage(string toName, string content)
		{
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.MessagePostChat
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				chat_type = 1,
				toname = new global::LANRAREL.Common.Octets(toName),
				content = new global::LANRAREL.Common.Octets(content)
			});
		}

		/// <summary>
		/// Same null/empty handling as the room variant. The fields are assigned before logging so
		/// the log shows the sbyte value actually sent for the timeout.
		/// </summary>
		public static void SendChatMessageWithTimeout(string toName, bool timeout, string content)
		{
			global::LANRAREL.MessagePostChat messagePostChat = new global::LANRAREL.MessagePostChat();
			messagePostChat.roleid = global::Gameplay.LocalPlayer.GetInstance().GetId();
			messagePostChat.chat_type = 2;
			messagePostChat.toname = new global::LANRAREL.Common.Octets(toName);
			messagePostChat.content = ((!string.IsNullOrEmpty(content)) ? new global::LANRAREL.Common.Octets(content) : new global::LANRAREL.Common.Octets());
			messagePostChat.token_timeout = (sbyte)((!timeout) ? 0 : 1);
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"Name=",
				toName,
				"   Timeout=",
				messagePostChat.token_timeout
			}));
			global::Gameplay.ProtocolSender.SendProtocol(messagePostChat);
		}

		/// <summary>
		/// Logs through App.Layout.DebugLog rather than UnityEngine.Debug. The speaker type enum is
		/// sent as its int value.
		/// </summary>
		public static void SendHugeSpeakerMessage(string content, global::ActivityControllers.SpeakerType speakerType)
		{
			global::App.Layout.DebugLog.Log("MessagePostHugeSpeaker", new object[0]);
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.MessagePostHugeSpeaker
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				chat_type = 1,
				content = new global::LANRAREL.Common.Octets(content),
				speaker_type = (int)speakerType
			});
		}

		/// <summary>
		/// Combines the timeout fields (chat_type 2, token_timeout 0/1, empty Octets for null or
		/// empty content) with the caller's speaker type.
		/// </summary>
		public static void SendHugeSpeakerMessageWithTimeout(bool timeout, global::ActivityControllers.SpeakerType speakerType, string content)
		{
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.MessagePostHugeSpeaker
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				chat_type = 2,
				content = ((!string.IsNullOrEmpty(content)) ? new global::LANRAREL.Common.Octets(content) : new global::LANRAREL.Common.Octets()),
				speaker_type = (int)speakerType,
				token_timeout = (sbyte)((!timeout) ? 0 : 1)
			});
		}

		/// <summary>
		/// Unlike the other chat senders, no chat_type is assigned for the small speaker message.
		/// </summary>
		public static void SendSmallSpeakerMessage(string content)
		{
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.MessagePostSmallSpeaker
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				content = new global::LANRAREL.Common.Octets(content)
			});
		}

		/// <summary>
		/// chat_type 1 for a plain faction message; the timeout variant below uses 2.
		/// </summary>
		public static void SendFactionChatMessage(string content)
		{
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.MessagePostFaction
			{
				chat_type = 1,
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				content = new global::LANRAREL.Common.Octets(content)
			});
		}

		/// <summary>
		/// Same timeout handling as the other WithTimeout chat senders, sent as a faction message.
		/// </summary>
		public static void SendFactionChatMessageWithTimeout(bool timeout, string content)
		{
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.MessagePostFaction
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				chat_type = 2,
				content = ((!string.IsNullOrEmpty(content)) ? new global::LANRAREL.Common.Octets(content) : new global::LANRAREL.Common.Octets()),
				token_timeout = (sbyte)((!timeout) ? 0 : 1)
			});
		}

		/// <summary>
		/// Builds the same FactionCreate as SendFactionCreateWithTitles but leaves
		/// faction_officer_title_vec unassigned.
		/// </summary>
		public static void SendFactionCreate(string factionName, string simpleName)
		{
			UnityEngine.Debug.Log("FactionCreate");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionCreate
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				factionname = new global::LANRAREL.Common.Octets(factionName),
				factionsimplename = new global::LANRAREL.Common.Octets(simpleName)
			});
		}

		/// <summary>
		/// only_basic is passed through as the caller's sbyte, with no mapping from bool.
		/// </summary>
		public static void SendFactionInfo(long factionId, sbyte onlyBasic)
		{
			UnityEngine.Debug.Log("FactionInfo");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionInfo
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				factionid = factionId,
				only_basic = onlyBasic
			});
		}

		/// <summary>
		/// Sends page exactly as given and leaves server_id unassigned, unlike the three-argument
		/// overload, which adds one to page.
		/// </summary>
		public static void SendFactionList(int page, int pageCount)
		{
			UnityEngine.Debug.Log("FactionList");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionList
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				page = page,
				pagecount = pageCount
			});
		}

		/// <summary>
		/// flag is passed through unchanged; target_roleid names the other role involved, and
		/// SendFactionApplyDefault sends 0 for it.
		/// </summary>
		public static void SendFactionApply(long factionId, sbyte flag, long targetRoleId)
		{
			UnityEngine.Debug.Log("FactionApply");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionApply
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				flag = flag,
				factionid = factionId,
				target_roleid = targetRoleId
			});
		}

		/// <summary>
		/// Delegates with target_roleid 0L, so callers with no target role don't build the request
		/// themselves.
		/// </summary>
		public static void SendFactionApplyDefault(long factionId, sbyte flag)
		{
			SendFactionApply(factionId, flag, 0L);
		}

		public static void SendFactionEx()
		{
			UnityEngine.Debug.Log("FactionEx");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionEx
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId()
			});
		}

		public static void SendRoleFactionEx()
		{
			UnityEngine.Debug.Log("RoleFactionEx");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.RoleFactionEx
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId()
			});
		}

		/// <summary>
		/// The invitee is sent both by id and by name (as Octets), with the caller's flag.
		/// </summary>
		public static void SendFactionInvite(long invitee, string inviteeName, sbyte flag)
		{
			UnityEngine.Debug.Log("FactionInvite");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionInvite
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				invitee = invitee,
				inviteename = new global::LANRAREL.Common.Octets(inviteeName),
				flag = flag
			});
		}

		public static void SendFactionLeave()
		{
			UnityEngine.Debug.Log("FactionLeave");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionLeave
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId()
			});
		}

		public static void SendFactionDismiss()
		{
			UnityEngine.Debug.Log("FactionDismiss");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionDismiss
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId()
			});
		}

		/// <summary>
		/// title is passed as an sbyte and sent unchanged for the candidate role.
		/// </summary>
		public static void SendFactionAppoint(long candidate, sbyte title)
		{
			UnityEngine.Debug.Log("FactionAppoint");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionAppoint
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				candidate = candidate,
				title = title
			});
		}

		public static void SendFactionExpel(long expellee)
		{
			UnityEngine.Debug.Log("FactionExpel");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionExpel
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				expellee = expellee
			});
		}

		/// <summary>
		/// The argument order is flag then abdicateId, unlike SendFactionApply, where the flag
		/// comes second.
		/// </summary>
		public static void SendFactionAbdicate(sbyte flag, long abdicateId)
		{
			UnityEngine.Debug.Log("FactionAbdicate");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionAbdicate
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				flag = flag,
				abdicate_id = abdicateId
			});
		}

		/// <summary>
		/// Sends the announcement text as given. Only SendFactionAnnounce applies
		/// WordFilter.Censor.
		/// </summary>
		public static void SendFactionAnnounce2(string announcement)
		{
			UnityEngine.Debug.Log("FactionAnnounce");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionAnnounce
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				announce = new global::LANRAREL.Common.Octets(announcement)
			});
		}

		public static void SendFactionUpgrade()
		{
			UnityEngine.Debug.Log("FactionUpgrade");
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.FactionUpgrade
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId()
			});
		}

		/// <summary>
		/// The ring commands carry no ids: keep, abandon and upgrade send empty requests through
		/// SendCommand, and only activate adds a level.
		/// </summary>
		public static void SendRingUpgrade()
		{
			global::App.Layout.DebugLog.Log("RingUpgrade", new object[0]);
			global::LANRAREL.RingUpgrade ringUpgrade = new global::LANRAREL.RingUpgrade();
			global::Gameplay.ProtocolSender.SendCommand(ringUpgrade);
		}

		/// <summary>
		/// active_level is a short taken straight from the caller.
		/// </summary>
		public static void SendRingActivate(short activeLevel)
		{
			global::App.Layout.DebugLog.Log("RingActivate", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RingActivate
			{
				active_level = activeLevel
			});
		}

		public static void SendRingAbandon()
		{
			global::App.Layout.DebugLog.Log("RingAbandon", new object[0]);
			global::LANRAREL.RingAbandon ringAbandon = new global::LANRAREL.RingAbandon();
			global::Gameplay.ProtocolSender.SendCommand(ringAbandon);
		}

		public static void SendRingKeep()
		{
			global::App.Layout.DebugLog.Log("RingKeep", new object[0]);
			global::LANRAREL.RingKeep ringKeep = new global::LANRAREL.RingKeep();
			global::Gameplay.ProtocolSender.SendCommand(ringKeep);
		}

		/// <summary>
		/// inviter is always the local player; no roleid field is set on this request.
		/// </summary>
		public static void SendRoomInvite(long invitee)
		{
			global::App.Layout.DebugLog.Log("RoomInvite", new object[0]);
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.RoomInvite
			{
				invitee = invitee,
				inviter = global::Gameplay.LocalPlayer.GetInstance().GetId()
			});
		}

		/// <summary>
		/// The invitation type is sent as an int in itype; the local player is the inviter.
		/// </summary>
		public static void SendInvitationPost(long invitee, global::ActivityControllers.InvitationType invitationType)
		{
			UnityEngine.Debug.Log(string.Format("InvationPost,type:{0}\ninvitee:{1}\ninviter:{2}", invitationType, invitee, global::Gameplay.LocalPlayer.GetInstance().GetId()));
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.InvationPost
			{
				itype = (int)invitationType,
				invitee = invitee,
				inviter = global::Gameplay.LocalPlayer.GetInstance().GetId()
			});
		}

		/// <summary>
		/// Same as SendInvitationPost plus an int payload. A fresh OctetsStream is created on each
		/// call, so no bytes from an earlier request end up in data.
		/// </summary>
		public static void SendInvitationPostWithData(long invitee, global::ActivityControllers.InvitationType invitationType, int data)
		{
			global::App.Layout.DebugLog.Log(string.Format("InvationPost,type:{0}\ninvitee:{1}\ninviter:{2},\ndata:{3}", new object[]
			{
				invitationType,
				invitee,
				global::Gameplay.LocalPlayer.GetInstance().GetId(),
				data
			}), new object[0]);
			global::LANRAREL.InvationPost invationPost = new global::LANRAREL.InvationPost();
			invationPost.itype = (int)invitationType;
			invationPost.invitee = invitee;
			invationPost.inviter = global::Gameplay.LocalPlayer.GetInstance().GetId();
			global::LANRAREL.Common.OctetsStream octetsStream = new global::LANRAREL.Common.OctetsStream();
			// The result of marshal is assigned to data, so the payload is the stream holding only
			// the marshalled int.
			invationPost.data = octetsStream.marshal(data);
			global::Gameplay.ProtocolSender.SendProtocol(invationPost);
		}

		/// <summary>
		/// The roles are the reverse of SendInvitationPost: the local player is the invitee
		/// answering, and inviter is the role that sent the invitation. inviteId and itype identify
		/// which invitation is acknowledged, and ackType is sent as an int.
		/// </summary>
		public static void SendInvitationAck(long inviter, int inviteId, global::ActivityControllers.InvitationType invitationType, global::ActivityControllers.InvitationAckType ackType)
		{
			UnityEngine.Debug.Log(string.Format("InvationAck,type:{0}\nack:{3}\ninviteid:{4}\ninvitee:{1}\ninviter:{2}\n", new object[]
			{
				invitationType,
				inviter,
				global::Gameplay.LocalPlayer.GetInstance().GetId(),
				ackType,
				inviteId
			}));
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.InvationAck
			{
				ack = (int)ackType,
				inviteid = inviteId,
				itype = (int)invitationType,
				inviter = inviter,
				invitee = global::Gameplay.LocalPlayer.GetInstance().GetId()
			});
		}

		/// <summary>
		/// Same acknowledgement as SendInvitationAck with an int payload marshalled into a new
		/// OctetsStream, as in SendInvitationPostWithData.
		/// </summary>
		public static void SendInvitationAckWithData(long inviter, int inviteId, global::ActivityControllers.InvitationType invitationType, global::ActivityControllers.InvitationAckType ackType, int data)
		{
			global::App.Layout.DebugLog.Log(string.Format("InvationAck,type:{0}\nack:{3}\ninviteid:{4}\ninvitee:{1}\ninviter:{2}\n", new object[]
			{
				invitationType,
				inviter,
				global::Gameplay.LocalPlayer.GetInstance().GetId(),
				ackType,
				inviteId
			}), new object[0]);
			global::LANRAREL.InvationAck invationAck = new global::LANRAREL.InvationAck();
			invationAck.ack = (int)ackType;
			invationAck.inviteid = inviteId;
			invationAck.itype = (int)invitationType;
			invationAck.inviter = inviter;
			invationAck.invitee = global::Gameplay.LocalPlayer.GetInstance().GetId();
			global::LANRAREL.Common.OctetsStream octetsStream = new global::LANRAREL.Common.OctetsStream();
			invationAck.data = octetsStream.marshal(data);
			global::Gameplay.ProtocolSender.SendProtocol(invationAck);
		}

		/// <summary>
		/// Requests a window of candidate roles: rangeStart and number give the slice, and gender
		/// and danceMode narrow it. The list type is narrowed to an sbyte for invite_type.
		/// </summary>
		public static void SendInviteRoleList(sbyte gender, int danceMode, int rangeStart, int number, global::ActivityControllers.InviteListType inviteType)
		{
			global::App.Layout.DebugLog.Log("InviteRoleList invite type = {0} danceMode = {1}", new object[]
			{
				inviteType,
				danceMode
			});
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.InviteRoleList
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				gender = gender,
				dance_mode = danceMode,
				range_start = rangeStart,
				number = number,
				invite_type = (sbyte)inviteType
			});
		}

		/// <summary>
		/// The three task senders each carry only the task id and go through SendCommand, so no
		/// roleid is set.
		/// </summary>
		public static void SendObtainTask(int taskId)
		{
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.ObtainTask
			{
				taskid = taskId
			});
		}

		public static void SendDeleteTask(int taskId)
		{
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.DeleteTask
			{
				taskid = taskId
			});
		}

		public static void SendObtainTaskReward(int taskId)
		{
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.ObtainTaskReward
			{
				taskid = taskId
			});
		}

		/// <summary>
		/// Only the interface id is sent, through SendCommand.
		/// </summary>
		public static void SendOpenInterface(int interfaceId)
		{
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.OpenInterface
			{
				interfaceid = interfaceId
			});
		}

		/// <summary>
		/// A RoomOperate with oper 5. The music id goes in argument1, and the other two values are
		/// marshalled into argument3.
		/// </summary>
		public static void SendChooseMusic(int musicId, long musicArgument, int musicExtra)
		{
			global::App.Layout.DebugLog.Log("*******ChooseMusic+++++++++++++++", new object[0]);
			global::LANRAREL.RoomOperate roomOperate = new global::LANRAREL.RoomOperate();
			roomOperate.oper = 5;
			roomOperate.argument1 = musicId;
			global::LANRAREL.Common.OctetsStream octetsStream = new global::LANRAREL.Common.OctetsStream();
			// The long is marshalled before the int, so the stream holds musicArgument first and
			// musicExtra second. Swapping these calls would change the byte layout of argument3.
			octetsStream.marshal(musicArgument);
			octetsStream.marshal(musicExtra);
			roomOperate.argument3 = octetsStream;
			global::Gameplay.ProtocolSender.SendCommand(roomOperate);
		}

		/// <summary>
		/// Adds one music id through SendCommand. Removal below wraps its id in a vector instead.
		/// </summary>
		public static void SendMusicCollectionAdd(int musicId)
		{
			global::App.Layout.DebugLog.Log("MusicCollectionAdd", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.MusicCollectionAdd
			{
				musicid = musicId
			});
		}

		public static void SendMusicCollectionGet()
		{
			global::App.Layout.DebugLog.Log("MusicCollectionGet", new object[0]);
			global::LANRAREL.MusicCollectionGet musicCollectionGet = new global::LANRAREL.MusicCollectionGet();
			global::Gameplay.ProtocolSender.SendCommand(musicCollectionGet);
		}

		/// <summary>
		/// The removal field takes an IntVector, so the single id is wrapped in a one-element
		/// vector.
		/// </summary>
		public static void SendMusicCollectionRemove(int musicId)
		{
			global::App.Layout.DebugLog.Log("MusicCollectionRemove", new object[0]);
			global::LANRAREL.MusicCollectionRemove musicCollectionRemove = new global::LANRAREL.MusicCollectionRemove();
			global::LANRAREL.Common.IntVector intVector = new global::LANRAREL.Common.IntVector();
			intVector.Add(musicId);
			musicCollectionRemove.musicids = intVector;
			global::Gameplay.ProtocolSender.SendCommand(musicCollectionRemove);
		}

		/// <summary>
		/// Sent through SendCommand without a roleid. SendGetMusicTopDancers below takes the same
		/// two arguments but uses SendProtocol and sets roleid.
		/// </summary>
		public static void SendGetDanceScoreRecord(int mp3Id, int danceMode)
		{
			global::App.Layout.DebugLog.Log("GetDanceScoreRecord", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.GetDanceScoreRecord
			{
				mp3id = mp3Id,
				dance_mode = danceMode
			});
		}

		public static void SendGetAllDanceScoreRecord()
		{
			global::App.Layout.DebugLog.Log("GetAllDanceScoreRecord", new object[0]);
			global::LANRAREL.GetAllDanceScoreRecord getAllDanceScoreRecord = new global::LANRAREL.GetAllDanceScoreRecord();
			global::Gameplay.ProtocolSender.SendCommand(getAllDanceScoreRecord);
		}

		/// <summary>
		/// Uses the GetServerMusicTopDancers request type, with the local player as roleid.
		/// </summary>
		public static void SendGetMusicTopDancers(int mp3Id, int danceMode)
		{
			global::App.Layout.DebugLog.Log("GetMusicTopDancers", new object[0]);
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.GetServerMusicTopDancers
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				mp3id = mp3Id,
				dance_mode = danceMode
			});
		}

		/// <summary>
		/// An empty request sent through SendCommand.
		/// </summary>
		public static void SendStarPunish()
		{
			global::LANRAREL.StarPunish starPunish = new global::LANRAREL.StarPunish();
			global::Gameplay.ProtocolSender.SendCommand(starPunish);
		}

		/// <summary>
		/// The hall and range fields are always filled. Each PackedValue filter is optional: its
		/// MajorByte, MinorByte and Value go into the rule type, category and subcategory fields.
		/// </summary>
		public static void SendGetRoomList(int hall, int rangeStart, int rangeEnd, byte inIdle, global::Gameplay.PackedValue filter, global::Gameplay.PackedValue secondFilter)
		{
			global::LANRAREL.GetRoomList getRoomList = new global::LANRAREL.GetRoomList();
			getRoomList.hall = hall;
			getRoomList.roleid = global::Gameplay.LocalPlayer.GetInstance().GetId();
			getRoomList.rangestart = rangeStart;
			getRoomList.rangeend = rangeEnd;
			getRoomList.inidle = inIdle;
			// A null filter leaves the first set of filter fields unassigned. The second filter is
			// checked separately, so it can be given without the first.
			if (filter != null)
			{
				getRoomList.ruletype = filter.MajorByte;
				getRoomList.category = filter.MinorByte;
				getRoomList.subcategory = filter.Value;
			}
			if (secondFilter != null)
			{
				getRoomList.ruletype2 = secondFilter.MajorByte;
				getRoomList.category2 = secondFilter.MinorByte;
				getRoomList.subcategory2 = secondFilter.Value;
			}
			global::Gameplay.ProtocolSender.SendProtocol(getRoomList);
		}

		/// <summary>
		/// Delegates with both filters null, so none of the six filter fields are assigned.
		/// </summary>
		public static void SendGetRoomListDefault(int hall, int rangeStart, int rangeEnd, byte inIdle, int unused)
		{
			SendGetRoomList(hall, rangeStart, rangeEnd, inIdle, null, null);
		}

		public static void ReservedRoomSlot(int first, int second, int third)
		{
		}

		/// <summary>
		/// Delegates with string.Empty as the password.
		/// </summary>
		public static void EnterRoomWithoutPassword(int roomId)
		{
			SendRoomEnter(roomId, string.Empty);
		}

		/// <summary>
		/// The password is wrapped in Octets as given; no roleid is set because the request goes
		/// through SendCommand.
		/// </summary>
		public static void SendRoomEnter(int roomId, string password)
		{
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomEnter
			{
				roomid = roomId,
				password = new global::LANRAREL.Common.Octets(password)
			});
		}

		/// <summary>
		/// Creates a room and may first fill in a generated password. The check runs only when the
		/// AutoPasswordRoomCondition config exists and lists at least one task id, and the caller
		/// passed a null or empty password. Otherwise the caller's password is sent as given.
		/// </summary>
		public static void SendRoomCreateAutoPassword(string roomName, string password, int roomScene, int hallId, int stageId, global::Gameplay.RoomMode roomMode)
		{
			global::Metadata.AutoPasswordRoomCondition metadata = global::Metadata.Config.Item<global::Metadata.AutoPasswordRoomCondition>();
			if (metadata != null && metadata.tasks_accepted != null && metadata.tasks_accepted.Length > 0 && string.IsNullOrEmpty(password))
			{
				// Each task entry is checked in turn. A task counts only when its state is
				// Accepted and its id appears in tasks_accepted.
				foreach (global::System.Collections.Generic.KeyValuePair<int, global::Gameplay.TaskEntry> keyValuePair in global::Gameplay.TaskManager.GetInstance().GetTasks())
				{
					// Once a password has been generated, this check stops the outer loop; the
					// inner break only leaves the id search.
					if (!string.IsNullOrEmpty(password))
					{
						break;
					}
					if (keyValuePair.Value.State == global::Gameplay.TaskState2.Accepted)
					{
						foreach (int num in metadata.tasks_accepted)
						{
							if (keyValuePair.Value.GetTaskId() == num)
							{
								// The generated password is the current Environment.TickCount as a
								// decimal string, for example "123456789". TickCount wraps to
								// negative values after long uptime, in which case the string
								// starts with a minus sign.
								password = global::System.Environment.TickCount.ToString();
								break;
							}
						}
					}
				}
			}
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomCreate
			{
				roompassword = new global::LANRAREL.Common.Octets(password),
				roomscene = roomScene,
				hallid = hallId,
				stageid = stageId,
				roomtype = (int)roomMode
			});
		}

		/// <summary>
		/// The same RoomCreate as the auto-password variant, but without the task check: the
		/// password is sent exactly as given.
		/// </summary>
		public static void SendRoomCreate(string roomName, string password, int roomScene, int hallId, int stageId, global::Gameplay.RoomMode roomMode)
		{
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomCreate
			{
				roompassword = new global::LANRAREL.Common.Octets(password),
				roomscene = roomScene,
				hallid = hallId,
				stageid = stageId,
				roomtype = (int)roomMode
			});
		}

		/// <summary>
		/// An item room: roomscene is 0, roomtype is fixed at 1, itemid is set, and stageid is not
		/// assigned.
		/// </summary>
		public static void SendRoomCreateItemRoom(string password, int hallId, int itemId)
		{
			global::LANRAREL.RoomCreate roomCreate = new global::LANRAREL.RoomCreate();
			roomCreate.roompassword = new global::LANRAREL.Common.Octets(password);
			roomCreate.roomscene = 0;
			roomCreate.hallid = hallId;
			roomCreate.roomtype = 1;
			roomCreate.itemid = itemId;
			global::Gameplay.ProtocolSender.SendCommand(roomCreate);
		}

		/// <summary>
		/// Identical to SendRoomCreateItemRoom except that roomtype is 4.
		/// </summary>
		public static void SendRoomCreateWithItemAlt(string password, int hallId, int itemId)
		{
			global::LANRAREL.RoomCreate roomCreate = new global::LANRAREL.RoomCreate();
			roomCreate.roompassword = new global::LANRAREL.Common.Octets(password);
			roomCreate.roomscene = 0;
			roomCreate.hallid = hallId;
			roomCreate.roomtype = 4;
			roomCreate.itemid = itemId;
			global::Gameplay.ProtocolSender.SendCommand(roomCreate);
		}

		/// <summary>
		/// hallKind is sent as an int and clientFlag is narrowed to an sbyte. The logic id is
		/// turned back into a room id by the reply.
		/// </summary>
		public static void SendGetRoomIdByLogicId(int logicId, global::Gameplay.HallKind hallKind, global::Gameplay.ClientFlag clientFlag)
		{
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.GetRoomIDByLogicID
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				hall = (int)hallKind,
				logic_id = logicId,
				client_flag = (sbyte)clientFlag
			});
		}

		/// <summary>
		/// The reverse lookup of SendGetRoomIdByLogicId, taking the room id.
		/// </summary>
		public static void SendGetRoomLogicIdById(int roomId)
		{
			global::App.Layout.DebugLog.Log("GetRoomLogicIDByID", new object[0]);
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.GetRoomLogicIDByID
			{
				roleid = global::Gameplay.LocalPlayer.GetInstance().GetId(),
				room_id = roomId
			});
		}

		/// <summary>
		/// The request is obtained from the protocol factory by type code and then cast. If the
		/// factory returned another type, the cast would throw InvalidCastException before anything
		/// is sent.
		/// </summary>
		public static void SendSelectRole(long roleId, int lineId)
		{
			global::LANRAREL.SelectRole selectRole = (global::LANRAREL.SelectRole)global::LANRAREL.IO.Protocol.Create(70);
			selectRole.roleid = roleId;
			selectRole.lineid = lineId;
			global::Gameplay.ProtocolSender.SendProtocol(selectRole);
		}

		/// <summary>
		/// Only the room id is set; no roleid is assigned.
		/// </summary>
		public static void SendGetRoomBriefInfo(int roomId)
		{
			global::Gameplay.ProtocolSender.SendProtocol(new global::LANRAREL.GetRoomBriefInfo
			{
				roomid = roomId
			});
		}

		/// <summary>
		/// An empty request sent through SendCommand.
		/// </summary>
		public static void SendRoomDetailInfo()
		{
			global::LANRAREL.RoomDetailInfo roomDetailInfo = new global::LANRAREL.RoomDetailInfo();
			global::Gameplay.ProtocolSender.SendCommand(roomDetailInfo);
		}

		/// <summary>
		/// Although this goes through SendCommand, roleid is set here. It holds the role being
		/// asked about, taken from the argument, not the local player.
		/// </summary>
		public static void SendRoomMember(long roleId)
		{
			global::App.Layout.DebugLog.Log("RoomMember roleid = {0}", new object[]
			{
				roleId
			});
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomMember
			{
				roleid = roleId
			});
		}

		/// <summary>
		/// oper 9, with the limit in argument1.
		/// </summary>
		public static void SetLookerLimit(int limit)
		{
			global::App.Layout.DebugLog.Log("SetLookerLimit", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomOperate
			{
				oper = 9,
				argument1 = limit
			});
		}

		/// <summary>
		/// oper 7. The name goes in argument3 as Octets, not in a numeric slot.
		/// </summary>
		public static void SetRoomName(string roomName)
		{
			global::App.Layout.DebugLog.Log("SetRoomName", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomOperate
			{
				oper = 7,
				argument3 = new global::LANRAREL.Common.Octets(roomName)
			});
		}

		/// <summary>
		/// oper 16, with the password in argument3 as Octets, like SetRoomName.
		/// </summary>
		public static void SetRoomPassword(string password)
		{
			global::App.Layout.DebugLog.Log("SetRoomPassword", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomOperate
			{
				oper = 16,
				argument3 = new global::LANRAREL.Common.Octets(password)
			});
		}

		/// <summary>
		/// oper 2 with no arguments. SendRoomCancelReady sends the opposite action as oper 3.
		/// </summary>
		public static void SendRoomReady()
		{
			global::App.Layout.DebugLog.Log("RoomReady", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomOperate
			{
				oper = 2
			});
		}

		public static void SendRoomCancelReady()
		{
			global::App.Layout.DebugLog.Log("RoomCancelReady", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomOperate
			{
				oper = 3
			});
		}

		/// <summary>
		/// oper 4, with the caller's value in argument1.
		/// </summary>
		public static void SendRoomBegin(int argument)
		{
			global::App.Layout.DebugLog.Log("RoomBegin", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomOperate
			{
				oper = 4,
				argument1 = argument
			});
		}

		/// <summary>
		/// oper 10, with the scene id in argument1.
		/// </summary>
		public static void SendChooseScene(int sceneId)
		{
			global::App.Layout.DebugLog.Log("ChooseScene", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomOperate
			{
				oper = 10,
				argument1 = sceneId
			});
		}

		/// <summary>
		/// oper 6, with the mode enum in argument1 as an int.
		/// </summary>
		public static void SendChooseMode(global::Metadata.GameMode gameMode)
		{
			global::App.Layout.DebugLog.Log("ChooseMode", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomOperate
			{
				oper = 6,
				argument1 = (int)gameMode
			});
		}

		/// <summary>
		/// oper 1, with the PlayerRole enum in argument1 as an int.
		/// </summary>
		public static void SendSwitchRoleType(global::Gameplay.PlayerRole playerRole)
		{
			global::App.Layout.DebugLog.Log("SwitchRoleType", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomOperate
			{
				oper = 1,
				argument1 = (int)playerRole
			});
		}

		/// <summary>
		/// oper 14, with the team enum in argument1 as an int.
		/// </summary>
		public static void SendSetTeam(global::Gameplay.TeamData team)
		{
			global::App.Layout.DebugLog.Log("SetTeam", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomOperate
			{
				oper = 14,
				argument1 = (int)team
			});
		}

		/// <summary>
		/// Leaving uses its own RoomLeave request type rather than a RoomOperate code.
		/// </summary>
		public static void SendRoomLeave()
		{
			global::App.Layout.DebugLog.Log("RoomLeave", new object[0]);
			global::LANRAREL.RoomLeave roomLeave = new global::LANRAREL.RoomLeave();
			global::Gameplay.ProtocolSender.SendCommand(roomLeave);
		}

		/// <summary>
		/// oper 21. The role id goes straight into argument1, unlike SendDelPlayer and SendKickOut,
		/// which marshal it into argument3.
		/// </summary>
		public static void SendAppointMaster(long roleId)
		{
			global::App.Layout.DebugLog.Log("AppointMaster", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomOperate
			{
				oper = 21,
				argument1 = roleId
			});
		}

		/// <summary>
		/// oper 22, with the role id in argument1, as in SendAppointMaster.
		/// </summary>
		public static void SendAppointLooker(long roleId)
		{
			global::App.Layout.DebugLog.Log("AppointLooker", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomOperate
			{
				oper = 22,
				argument1 = roleId
			});
		}

		/// <summary>
		/// oper 13. The long role id is marshalled into a new OctetsStream placed in argument3.
		/// </summary>
		public static void SendDelPlayer(long roleId)
		{
			global::App.Layout.DebugLog.Log("DelPlayer", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomOperate
			{
				oper = 13,
				argument3 = new global::LANRAREL.Common.OctetsStream().marshal(roleId)
			});
		}

		/// <summary>
		/// oper 11, encoding the role id in argument3 in the same way as SendDelPlayer.
		/// </summary>
		public static void SendKickOut(long roleId)
		{
			global::App.Layout.DebugLog.Log("KickOut", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomOperate
			{
				oper = 11,
				argument3 = new global::LANRAREL.Common.OctetsStream().marshal(roleId)
			});
		}

		/// <summary>
		/// oper 28 with no arguments.
		/// </summary>
		public static void SendCancelStage()
		{
			global::App.Layout.DebugLog.Log("CancelStage", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomOperate
			{
				oper = 28
			});
		}

		/// <summary>
		/// Logs the same "CancelStage" text as SendCancelStage; only the oper code, 30, tells the
		/// two requests apart.
		/// </summary>
		public static void SendCancelStageSelection()
		{
			global::App.Layout.DebugLog.Log("CancelStage", new object[0]);
			global::Gameplay.ProtocolSender.SendCommand(new global::LANRAREL.RoomOperate
			{
				oper = 30
			});
		}

		/// <summary>
		/// oper 27. The stage id goes in argument1 and the multi-stage flag as 1/0 in argument2;
		/// extraFlag travels inside argument3.
		/// </summary>
		public static void SendSelectStage(int stageId, bool isMultiStage, bool extraFlag)
		{
			global::App.Layout.DebugLog.Log("SelectStage:" + stageId, new object[0]);
			global::LANRAREL.RoomOperate roomOperate = new global::LANRAREL.RoomOperate();
			roomOperate.oper = 27;
			roomOperate.argument1 = stageId;
			roomOperate.argument2 = ((!isMultiStage) ? 0 : 1);
			// argument3 is wrapped in a new OctetsStream built from its current value, and
			// extraFlag is then marshalled into that stream through the cast reference.
			roomOperate.argument3 = new global::LANRAREL.Common.OctetsStream(roomOperate.argument3);
			(roomOperate.argument3 as global::LANRAREL.Common.OctetsStream).marshal(extraFlag);
			global::Gameplay.ProtocolSender.SendCommand(roomOperate);
		}

		/// <summary>
		/// oper 29. Besides the star id and the 1/0 multi-stage flag, the current levels of the
		/// Speed, Color and Dismiss buffs are read from BuffManager when the call is made and sent
		/// in argument4 through argument6.
		/// </summary>
		public static void SendSelectStar(int starId, bool isMultiStage)
		{
			global::LANRAREL.RoomOperate roomOperate = new global::LANRAREL.RoomOperate();
			roomOperate.oper = 29;
			roomOperate.argument1 = starId;
			roomOperate.argument2 = ((!isMultiStage) ? 0 : 1);
			roomOperate.argument4 = global::Activities.BuffManager.GetInstance().GetLevelOfType(global::Metadata.BuffSetTemplate.Type.Speed);
			roomOperate.argument5 = global::Activities.BuffManager.GetInstance().GetLevelOfType(global::Metadata.BuffSetTemplate.Type.Color);
			roomOperate.argument6 = global::Activities.BuffManager.GetInstance().GetLevelOfType(global::Metadata.BuffSetTemplate.Type.Dismiss);
			// The placeholders are numbered so the star id (index 3) can lead the message while
			// the three buff levels fill indexes 0–2.
			global::App.Layout.DebugLog.Log("*****SelectStar {3}: Speed>>{0}, Color>>{1}, Dismiss>>{2}******", new object[]
			{
				roomOperate.argument4,
				roomOperate.argument5,
				roomOperate.argument6,
				starId
			});
			global::Gameplay.ProtocolSender.SendCommand(roomOperate);
		}
	}
}
