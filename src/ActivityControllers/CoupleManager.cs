using System;
using System.Collections.Generic;
using DanceGame;
using Gameplay;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Rpcdata;
using ListItems;
using Metadata;
using UnityEngine;

namespace ActivityControllers
{
	/// <summary>
	/// The lover relation and personal card of the local player and of the players looked at: it
	/// builds a couple record from two players' brief infos, carries out the lover, break-up and
	/// proposal invitations, and follows the lover commands (new lover, break-up, love value,
	/// sweet events, rename, former names). Every change is told through its events.
	/// </summary>
	public class CoupleManager
	{
		/// <summary>One side of a couple.</summary>
		public class CoupleMember
		{
			public long id;
			public string name;
			public Gender gender;

			public long RoleId { get { return id; } }
			public string Name { get { return name; } }
			public Gender Gender { get { return gender; } }

			public static CoupleMember From(PlayerBriefInfo info)
			{
				return info == null ? null : new CoupleMember { id = info.id, name = info.name.getString(), gender = (Gender)info.gender };
			}
		}

		/// <summary>
		/// A player (me) and the player's lover, with both brief infos.
		/// </summary>
		public class CoupleInfo
		{
			public PlayerBriefInfo meInfo;
			public PlayerBriefInfo loverInfo;
			public CoupleMember me;
			public CoupleMember lover;

			public PlayerBriefInfo Info { get { return meInfo; } set { meInfo = value; } }
			public PlayerBriefInfo BriefInfo { get { return meInfo; } set { meInfo = value; } }
			public CoupleMember Owner { get { return me; } }
			public CoupleMember PartnerA { get { return me; } }
			public CoupleMember Partner { get { return lover; } }
			public CoupleMember PartnerB { get { return lover; } }
		}

		/// <summary>A former name, as a list row.</summary>
		public class FormerNameItem : ListItemData
		{
			public string name;
		}

		public delegate void LoverNameHandler();
		public delegate void FormerNameListHandler();
		public delegate void OpenModifyNameHandler();
		public delegate void ModifyNameNotifyHandler(string name);
		public delegate void OpenFormerNameHandler();
		public delegate void FormerNameButtonHandler(bool visible);

		private static CoupleManager instance;

		private readonly Dictionary<int, MessageBus.CommandHandler> commands = new Dictionary<int, MessageBus.CommandHandler>();
		private readonly Dictionary<int, int> sweetEvents = new Dictionary<int, int>();
		private readonly List<FormerNameItem> formerNames = new List<FormerNameItem>();
		private PersonalInfoString strings;

		public event LoverNameHandler LoverNameReceived;
		public event Action<long, bool> LoverAdded;
		public event Action<long, bool> LoverRemoved;
		public event FormerNameListHandler FormerNameListUpdated;
		public event OpenModifyNameHandler OpenModifyNameRequested;
		public event ModifyNameNotifyHandler ModifyNameNotified;
		public event OpenFormerNameHandler OpenFormerNameRequested;
		public event FormerNameButtonHandler FormerNameButtonUpdated;
		public event Action<string> UploadPhotoRequested;
		public event Action<CoupleInfo> BabyInfoReceived;
		public event Action<long> onLoveValueChanged;
		public event Action SweetEventsUpdated;
		public event Action CoupleInfoUpdated;

		public event Action<long, bool> OnLoverAdded { add { LoverAdded += value; } remove { LoverAdded -= value; } }
		public event Action<long, bool> OnLoverRemoved { add { LoverRemoved += value; } remove { LoverRemoved -= value; } }

		/// <summary>Told with every couple record loaded, and with an empty one when a card closes.</summary>
		public Action<CoupleInfo> OnCoupleInfoChanged;

		/// <summary>The couple last loaded.</summary>
		public CoupleInfo CurrentCouple { get; private set; }

		/// <summary>The local player's couple.</summary>
		public CoupleInfo mainInfo { get; private set; }

		public Dictionary<int, int> SweetEvents { get { return sweetEvents; } }

		private CoupleManager()
		{
			commands[LoverNotify.COMMAND_TYPE] = OnLoverNotify;
			commands[LoverBreakNotify.COMMAND_TYPE] = OnLoverBreak;
			commands[LoverForceBreakNotify.COMMAND_TYPE] = OnLoverBreak;
			commands[LoveValueNotify.COMMAND_TYPE] = OnLoveValue;
			commands[LoverEventsGet_Re.COMMAND_TYPE] = OnSweetEvents;
			commands[LoveEventFinishNotify.COMMAND_TYPE] = OnSweetEventFinished;
			commands[ModifyName_Re.COMMAND_TYPE] = OnModifyName;
			commands[GetFormerName_Re.COMMAND_TYPE] = OnFormerNames;
		}

		public static CoupleManager GetInstance()
		{
			if (instance == null)
			{
				instance = new CoupleManager();
			}
			return instance;
		}

		public static CoupleManager Instance() { return GetInstance(); }

		/// <summary>
		/// The become-lovers effect waits hidden under the shared panel root until a lover is won.
		/// </summary>
		public static void AutoLoadEffect(GameObject effectRoot)
		{
			if (effectRoot != null)
			{
				NGUITools.SetActive(effectRoot, false);
			}
		}

		private static long SelfId()
		{
			return LocalPlayer.GetInstance().GetId();
		}

		private PersonalInfoString Strings()
		{
			if (strings == null)
			{
				strings = Config.Item<PersonalInfoString>();
			}
			return strings;
		}

		public void Reset()
		{
			CurrentCouple = null;
			mainInfo = null;
			sweetEvents.Clear();
			formerNames.Clear();
		}

		/// <summary>
		/// A lover command handed on by CommandDispatcher: its own table, so the MessageBus reset of
		/// each login does not drop it. False for any other command.
		/// </summary>
		public bool HandleCommand(Command command)
		{
			MessageBus.CommandHandler handler;
			return commands.TryGetValue(command.getCommandType(), out handler) && handler(command);
		}

		#region couple records
		/// <summary>
		/// Loads a player's brief info and then the lover's, builds the couple record and tells it
		/// round; it becomes the local player's record when the player is the local one.
		/// </summary>
		public void RequestCoupleInfo(long roleId)
		{
			QueryGetPlayerInfo_Re.Instance.GetData(roleId, delegate(PlayerInfoEntry entry)
			{
				PlayerBriefInfo owner = entry.Info.playerinfo;
				if (owner.lover == 0)
				{
					SetCouple(owner, null);
					return;
				}
				QueryGetPlayerInfo_Re.Instance.GetData(owner.lover, delegate(PlayerInfoEntry loverEntry)
				{
					SetCouple(owner, loverEntry.Info.playerinfo);
				});
			});
		}

		public void RequestLoverInfo(long roleId) { RequestCoupleInfo(roleId); }
		public void LoadRoleInfo(long roleId) { RequestCoupleInfo(roleId); }

		public void RefreshCoupleData()
		{
			RequestCoupleInfo(SelfId());
			ProtocolSender.SendCommand(new LoverEventsGet());
		}

		/// <summary>Forgets the couple last loaded, before another is asked.</summary>
		public void ClearCurrentCouple()
		{
			CurrentCouple = null;
		}

		private void SetCouple(PlayerBriefInfo owner, PlayerBriefInfo lover)
		{
			CoupleInfo info = new CoupleInfo { meInfo = owner, loverInfo = lover, me = CoupleMember.From(owner), lover = CoupleMember.From(lover) };
			CurrentCouple = info;
			if (owner.id == SelfId())
			{
				mainInfo = info;
			}
			if (CoupleInfoUpdated != null)
			{
				CoupleInfoUpdated();
			}
			if (LoverNameReceived != null)
			{
				LoverNameReceived();
			}
			if (BabyInfoReceived != null)
			{
				BabyInfoReceived(info);
			}
			if (OnCoupleInfoChanged != null)
			{
				OnCoupleInfoChanged(info);
			}
		}

		/// <summary>A vip couple: the local player has a vip level.</summary>
		public bool IsVip()
		{
			return LocalPlayer.GetInstance().VipLevel() > 0;
		}
		#endregion

		#region invitations
		public void ApplyForLoverRelation(long roleId)
		{
			RequestSender.SendInvitationPost(roleId, InvitationType.a);
		}

		/// <summary>Asks the lover to break up.</summary>
		public void ApplyForBreakUp(long loverId)
		{
			RequestSender.SendInvitationPost(loverId, InvitationType.b);
		}

		/// <summary>Breaks up without the lover's consent, at the configured cost.</summary>
		public void ForceBreakUp(long loverId)
		{
			RequestSender.SendInvitationPost(loverId, InvitationType.c);
		}

		private void AskAndAnswer(InvationRequest request, InvitationType type, string format)
		{
			PlayerQueries.GetNameById(request.inviter, delegate(long roleId, string name, Gender gender)
			{
				PopupMessage popup = SysMessageController.Popup(string.Format(format, name), PopupMessage.MessageBoxStyle.Confirm);
				popup.OnOk = delegate(MessageContext context)
				{
					RequestSender.SendInvitationAck(request.inviter, request.inviteid, type, InvitationAckType.Accept);
				};
				popup.OnCancel = delegate(MessageContext context)
				{
					RequestSender.SendInvitationAck(request.inviter, request.inviteid, type, InvitationAckType.Refuse);
				};
			});
		}

		/// <summary>A player asks to become the local player's lover.</summary>
		public void OnLoverRequest(InvationRequest request)
		{
			AskAndAnswer(request, InvitationType.a, Strings().textRequest_BeLove);
		}

		/// <summary>The lover asks to break up.</summary>
		public void OnBreakUpRequest(InvationRequest request)
		{
			AskAndAnswer(request, InvitationType.b, Strings().textRequest_BreakLove);
		}

		/// <summary>The lover proposes marriage.</summary>
		public void OnMarriageProposal(InvationRequest request)
		{
			AskAndAnswer(request, InvitationType.f, Config.Item<MarryConfig>().marryRequest);
		}

		/// <summary>The answer to the local player's lover request.</summary>
		public void OnLoverRequestAnswered(InvationPost_Re response)
		{
			if (LoverAdded != null)
			{
				LoverAdded(response.invitee, response.retcode == 0);
			}
		}

		/// <summary>The answer to the local player's break-up request.</summary>
		public void OnBreakUpRequestAnswered(InvationPost_Re response)
		{
			if (LoverRemoved != null)
			{
				LoverRemoved(response.invitee, response.retcode == 0);
			}
		}

		/// <summary>The forced break-up went through.</summary>
		public void OnForceBreakUpAnswered(InvationPost_Re response)
		{
			if (LoverRemoved != null)
			{
				LoverRemoved(response.invitee, response.retcode == 0);
			}
		}

		/// <summary>The answer to the local player's proposal: refused on any code but 0.</summary>
		public void OnMarriageProposalAnswered(InvationPost_Re response)
		{
			if (response.retcode != 0)
			{
				ChatMessenger.AddSystemMessage(Config.Item<MarryConfig>().marryReject);
			}
		}
		#endregion

		#region love, token and share protocols
		/// <summary>Sends the lover a kiss (action 1).</summary>
		public void SwitchAction(int action)
		{
			long lover = LocalPlayer.GetInstance().LoverId();
			if (lover != 0)
			{
				ProtocolSender.SendProtocol(new PlayerSendLove { roleid = lover, flag = (sbyte)action });
			}
		}

		/// <summary>PlayerSendLove_Re</summary>
		public HandleResult OnPlayerSendLoveRe(Protocol p)
		{
			PlayerSendLove_Re re = p as PlayerSendLove_Re;
			if (re.retcode != 0)
			{
				ChatMessenger.AddSystemMessage(ErrorMessages.Instance().GetErrorMessage(re.retcode));
				return HandleResult.FAILED;
			}
			return HandleResult.OK;
		}

		/// <summary>PlayerSendLoveNotify: the lover sent a kiss.</summary>
		public HandleResult OnPlayerSendLoveNotify(Protocol p)
		{
			PlayerSendLoveNotify notify = p as PlayerSendLoveNotify;
			ChatMessenger.AddSystemMessage(string.Format(Strings().formatReceiveKiss, notify.rolename.getString()));
			return HandleResult.OK;
		}

		/// <summary>GetLoverShare_Re: the shared wedding of a player; the record is loaded again.</summary>
		public HandleResult OnGetLoverShareRe(Protocol p)
		{
			GetLoverShare_Re re = p as GetLoverShare_Re;
			if (re.retcode != 0)
			{
				return HandleResult.FAILED;
			}
			RequestCoupleInfo(re.target_roleid);
			return HandleResult.OK;
		}

		/// <summary>PlayerTokenGet_Re: the upload token of a head photo.</summary>
		public HandleResult OnPlayerTokenGetRe(Protocol p)
		{
			PlayerTokenGet_Re re = p as PlayerTokenGet_Re;
			if (re.retcode != 0)
			{
				return HandleResult.FAILED;
			}
			if (UploadPhotoRequested != null)
			{
				UploadPhotoRequested(re.token.getString());
			}
			return HandleResult.OK;
		}

		/// <summary>A new head photo was taken: an upload token is asked.</summary>
		public void RefreshHeadImage(long roleId)
		{
			ProtocolSender.SendProtocol(new PlayerTokenGet { roleid = roleId, server_fill_data = new Octets() });
		}
		#endregion

		#region personal card
		public void SetRoleId(long roleId)
		{
			BabyManager.Instance().CurrentRoleId = roleId;
		}

		/// <summary>The card fields no protocol carries are kept on the local record only.</summary>
		public void SetAge(int age)
		{
			if (mainInfo != null)
			{
				mainInfo.meInfo.age = (byte)age;
			}
		}

		public void SetConstellation(int constellation)
		{
			if (mainInfo != null)
			{
				mainInfo.meInfo.constellation = (sbyte)constellation;
			}
		}

		public void SetSignature(string signature)
		{
			if (mainInfo != null)
			{
				mainInfo.meInfo.signature = new Octets(WordFilter.Censor(signature));
			}
		}

		public void SendAnnounce(string announce)
		{
			if (mainInfo != null)
			{
				mainInfo.meInfo.love_announce = new Octets(WordFilter.Censor(announce));
			}
		}

		/// <summary>Hide mask bits: 1 the city, 2 the age, 4 the star sign.</summary>
		public void SetHideFlags(bool hideCity, bool hideAge, bool hideConstellation)
		{
			if (mainInfo != null)
			{
				mainInfo.meInfo.hide_mask = (sbyte)((hideCity ? 1 : 0) | (hideAge ? 2 : 0) | (hideConstellation ? 4 : 0));
			}
		}

		public void SetBloodType(sbyte bloodType)
		{
			ProtocolSender.SendCommand(new SetPlayerBloodType { blood_type = bloodType });
		}

		public void EditName()
		{
			if (OpenModifyNameRequested != null)
			{
				OpenModifyNameRequested();
			}
		}

		public void OpenRenamePage() { EditName(); }

		public void ModifyName(string name)
		{
			if (!string.IsNullOrEmpty(name))
			{
				ProtocolSender.SendCommand(new ModifyName { new_name = new Octets(name) });
			}
		}

		/// <summary>Asks the former names of the player on the card, then opens their list.</summary>
		public void ShowFormerNames()
		{
			long roleId = CurrentCouple != null ? CurrentCouple.me.id : SelfId();
			ProtocolSender.SendCommand(new GetFormerName { roleid = roleId });
			if (OpenFormerNameRequested != null)
			{
				OpenFormerNameRequested();
			}
		}

		public void OpenFormerNameDialog() { ShowFormerNames(); }

		public List<FormerNameItem> GetFormerNames()
		{
			return formerNames;
		}
		#endregion

		#region lover commands
		private bool OnLoverNotify(Command command)
		{
			long lover = (command as LoverNotify).lover;
			LocalPlayer.GetInstance().SetLoverId(lover);
			if (CommonPrefabs.Instance.panelRoot != null)
			{
				NGUITools.SetActive(CommonPrefabs.Instance.panelRoot, true);
			}
			if (LoverAdded != null)
			{
				LoverAdded(lover, true);
			}
			return true;
		}

		private bool OnLoverBreak(Command command)
		{
			long lover = command is LoverBreakNotify ? (command as LoverBreakNotify).lover : (command as LoverForceBreakNotify).lover;
			LocalPlayer.GetInstance().SetLoverId(0L);
			sweetEvents.Clear();
			if (LoverRemoved != null)
			{
				LoverRemoved(lover, true);
			}
			return true;
		}

		private bool OnLoveValue(Command command)
		{
			long value = (command as LoveValueNotify).love_value;
			if (mainInfo != null)
			{
				mainInfo.meInfo.love_value = (int)value;
			}
			if (onLoveValueChanged != null)
			{
				onLoveValueChanged(value);
			}
			return true;
		}

		/// <summary>The sweet events: event id to times done.</summary>
		private bool OnSweetEvents(Command command)
		{
			sweetEvents.Clear();
			foreach (GPair pair in (command as LoverEventsGet_Re).list)
			{
				sweetEvents[pair.key] = pair.value;
			}
			if (SweetEventsUpdated != null)
			{
				SweetEventsUpdated();
			}
			return true;
		}

		private bool OnSweetEventFinished(Command command)
		{
			ProtocolSender.SendCommand(new LoverEventsGet());
			return true;
		}

		private bool OnModifyName(Command command)
		{
			ModifyName_Re re = command as ModifyName_Re;
			if (re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return true;
			}
			if (ModifyNameNotified != null)
			{
				ModifyNameNotified(re.new_name.getString());
			}
			return true;
		}

		private bool OnFormerNames(Command command)
		{
			GetFormerName_Re re = command as GetFormerName_Re;
			formerNames.Clear();
			if (re.retcode == 0)
			{
				foreach (DBFormerNameInfo former in re.former_names)
				{
					formerNames.Add(new FormerNameItem { name = former.name.getString() });
				}
			}
			if (FormerNameListUpdated != null)
			{
				FormerNameListUpdated();
			}
			if (FormerNameButtonUpdated != null)
			{
				FormerNameButtonUpdated(formerNames.Count > 0);
			}
			return true;
		}
		#endregion
	}
}
