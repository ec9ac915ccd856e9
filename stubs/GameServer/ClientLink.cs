// Stand-in for one client connection of the game's server: the link handshake the client expects
// (challenge, response, key exchange, online announce), then keep-alive, server time, role list,
// role creation, role selection, entering the world (with the role's continuous-login status),
// player info and login info (the role's base info), each answer computed from the request and the
// role store, which also keeps each role's customize data the client sets; the activity list (the
// server runs no activity) and a continuous-login day's claim; and a room of the role's own: its
// creation, the scene, mode and song chosen in it, the host's start, the round's sync and, once
// its song's duration has passed, its end, answered from the room the store keeps.
// Once keys are exchanged, what the client sends is ARCFOUR-enciphered, and what is sent to it is
// raw deflate (one stream for the session) then ARCFOUR. Other requests are logged and left unanswered.
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip.Compression;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Common.Security;
using LANRAREL.IO;
using LANRAREL.Rpcdata;
using Metadata;

namespace GameServer
{
	internal sealed class ClientLink
	{
		/// <summary>ErrorInfo code sent for an unknown account or a wrong password.</summary>
		private const int WrongPassword = 2;
		private const int Failed = 1;
		/// <summary>GetPlayerInfo_Re code for a role that is not online.</summary>
		private const int NotOnline = 4;

		private readonly Socket socket;
		private readonly Realm realm;
		private readonly int sid;
		private readonly OctetsStream plain = new OctetsStream();
		private LANRAREL.Common.Security.Security input = new NullSecurity();
		private LANRAREL.Common.Security.Security output = new NullSecurity();
		private Deflater deflater;
		private Octets challenge;
		private Octets passwordHash;
		private string account;
		private GRoleInfo selected;
		private Realm.Room room;
		private Timer roundEnd;
		private readonly object sending = new object();
		private readonly Random random = new Random();

		public ClientLink(Socket socket, Realm realm, int sid)
		{
			this.socket = socket;
			this.realm = realm;
			this.sid = sid;
		}

		public void Run()
		{
			Log("connected from " + socket.RemoteEndPoint);
			try
			{
				challenge = Random16();
				Send(new Challenge { nonce = challenge });
				byte[] buffer = new byte[4096];
				int n;
				while ((n = socket.Receive(buffer)) > 0)
				{
					plain.insert(plain.size(), input.Update(new Octets(buffer, 0, n)));
					Protocol p;
					while (socket.Connected && (p = Protocol.Decode(plain)) != null)
					{
						Handle(p);
					}
				}
			}
			catch (Exception e)
			{
				Log(e.GetType().Name + ": " + e.Message);
			}
			socket.Close();
			Log("closed");
		}

		private void Handle(Protocol p)
		{
			if (account == null && !(p is Response))
			{
				Log("ignored " + p.GetType().Name + " before the login");
				return;
			}
			switch (p)
			{
			case Response response:
				OnResponse(response);
				break;
			case KeyExchange keyExchange:
				OnKeyExchange(keyExchange);
				break;
			case KeepAlive keepAlive:
				Log("keep-alive, max_id=" + keepAlive.max_id);
				Send(new KeepAlive { max_id = keepAlive.max_id });
				break;
			case GetServerTime getServerTime:
				Send(new GetServerTime_Re { localsid = getServerTime.localsid,
					servertime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds() });
				break;
			case RoleList roleList:
				OnRoleList(roleList);
				break;
			case CreateRole createRole:
				OnCreateRole(createRole);
				break;
			case SelectRole selectRole:
				OnSelectRole(selectRole);
				break;
			case EnterWorld enterWorld:
				OnEnterWorld(enterWorld);
				break;
			case GetPlayerInfo getPlayerInfo:
				OnGetPlayerInfo(getPlayerInfo);
				break;
			case ActivityGetList _:
				// The server runs no activity: the list it sends is empty.
				Send(new ActivityListNotify { localsid = sid });
				break;
			case GameDataSend gameDataSend:
				Command command = Command.Decode(gameDataSend.data);
				switch (command)
				{
				case AcquireLoginInfo _:
					OnAcquireLoginInfo();
					break;
				case AccumulateLoginObtainReward obtainReward:
					OnObtainLoginReward(obtainReward);
					break;
				case RoomCreate roomCreate:
					OnRoomCreate(roomCreate);
					break;
				case RoomOperate roomOperate when room != null:
					OnRoomOperate(roomOperate);
					break;
				case DanceStartConfirm _ when room != null && room.Started:
					OnDanceStartConfirm();
					break;
				case PlayerCustomizeDataSet customizeDataSet:
					// The role store keeps the client's customize data as the role's config data.
					selected.config_data = customizeDataSet.customize_data;
					Log("customize data of " + Describe(selected) + " kept, " + selected.config_data.size() + " bytes");
					break;
				default:
					Log("not handled: command " + (command != null ? command.GetType().Name + " (" + command.type + ")"
						: "that does not decode"));
					break;
				}
				break;
			default:
				Log("not handled: " + p.GetType().Name + " (" + p.getProtocolType() + ")");
				break;
			}
		}

		/// <summary>
		/// The client proves it knows the password: HMAC-MD5 keyed by MD5(account + password) over
		/// the challenge's nonce. On success the server's nonce goes out, and from then on the
		/// client enciphers with HMAC-MD5(key, that nonce).
		/// </summary>
		private void OnResponse(Response response)
		{
			string name = response.identity.getUTF8String();
			Octets key = realm.PasswordHash(name);
			if (key == null || !Hmac(key, challenge).Equals(response.response))
			{
				Log("login refused for " + name);
				Send(new ErrorInfo { retcode = WrongPassword,
					info = new Octets(Encoding.UTF8.GetBytes("wrong account or password")) });
				socket.Shutdown(SocketShutdown.Both);
				return;
			}
			Log("login of " + name + " accepted");
			account = name;
			passwordHash = key;
			Octets nonce = Random16();
			Send(new KeyExchange { nonce = nonce });
			input = Cipher("ARCFOURSECURITY", Hmac(key, nonce));
		}

		/// <summary>The client's answer carries its nonce: what is sent to it is keyed by that.</summary>
		private void OnKeyExchange(KeyExchange keyExchange)
		{
			if (deflater != null)
			{
				Log("ignored a second key exchange");
				return;
			}
			Log("key exchange done, blkickuser=" + keyExchange.blkickuser);
			output = Cipher("ARCFOURSECURITY", Hmac(passwordHash, keyExchange.nonce));
			deflater = new Deflater(Deflater.DEFAULT_COMPRESSION, true);
			Send(new OnlineAnnounce { userid = new Octets(Encoding.UTF8.GetBytes(account)), localsid = (uint)sid,
				zoneid = Realm.ZoneId });
		}

		/// <summary>One role an answer: the one at the asked handle, and the next handle, -1 after the last.</summary>
		private void OnRoleList(RoleList roleList)
		{
			int count = realm.RoleCount;
			RoleList_Re re = new RoleList_Re { userid = roleList.userid, localsid = (uint)sid };
			re.roleinfo = realm.RoleAt(roleList.handle) ?? re.roleinfo;
			re.handle = roleList.handle + 1 < count ? roleList.handle + 1 : -1;
			Log("role list: " + count + " role(s), sent " + Describe(re.roleinfo));
			Send(re);
		}

		private void OnCreateRole(CreateRole createRole)
		{
			GRoleInfo role = realm.CreateRole(createRole.roleinfo, (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
			CreateRole_Re re = new CreateRole_Re { localsid = (uint)sid };
			if (role == null)
			{
				re.retcode = Failed;
				Log("role not created: the name " + createRole.roleinfo.name.getString() + " is taken");
			}
			else
			{
				re.roleid = role.id;
				re.roleinfo = role;
				Log("role created: " + Describe(role));
			}
			Send(re);
		}

		private void OnSelectRole(SelectRole selectRole)
		{
			selected = realm.FindRole(selectRole.roleid);
			Log(selected != null ? "role selected: " + Describe(selected) + ", line " + selectRole.lineid
				: "no role " + selectRole.roleid + " to select");
			Send(new SelectRole_Re { retcode = selected != null ? 0 : Failed });
		}

		private void OnEnterWorld(EnterWorld enterWorld)
		{
			bool ok = selected != null && selected.id == enterWorld.roleid;
			Log(ok ? "role " + enterWorld.roleid + " entered the world"
				: "role " + enterWorld.roleid + " was not selected");
			Send(new EnterWorld_Re { retcode = ok ? 0 : Failed, localsid = (uint)sid, roleid = enterWorld.roleid });
			if (ok)
			{
				AccumulateLoginStatus status = realm.EnterWorld(selected,
					(int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
				Log("continuous login of " + Describe(selected) + ": day " + status.day + ", days logged in "
					+ status.login_status + ", claimed " + status.reward_status);
				Send(new GameDataSend { data = new AccumulateLoginStatusNotify { status = status }.Encode() });
			}
		}

		/// <summary>The day's claim of the continuous login: the day marked claimed, or refused (Failed).</summary>
		private void OnObtainLoginReward(AccumulateLoginObtainReward obtain)
		{
			bool ok = realm.ClaimLoginReward(selected, obtain.day_number);
			Log("continuous login of " + Describe(selected) + ": day " + obtain.day_number
				+ (ok ? " claimed" : " refused"));
			Send(new GameDataSend { data = new AccumulateLoginObtainReward_Re { retcode = ok ? 0 : Failed,
				day_number = obtain.day_number }.Encode() });
		}

		/// <summary>
		/// The brief info of the asked role from the role store, with the request's ids and
		/// client_data (the client's ticket) echoed; NotOnline when the store has no such role.
		/// </summary>
		private void OnGetPlayerInfo(GetPlayerInfo getPlayerInfo)
		{
			GRoleInfo role = realm.FindRole(getPlayerInfo.target_roleid);
			GetPlayerInfo_Re re = new GetPlayerInfo_Re { retcode = role != null ? 0 : NotOnline,
				roleid = getPlayerInfo.roleid, target_roleid = getPlayerInfo.target_roleid,
				client_data = getPlayerInfo.client_data, localsid = sid };
			if (role != null)
			{
				re.playerinfo.id = role.id;
				re.playerinfo.server_id = role.server_id;
				re.playerinfo.name = role.name;
				re.playerinfo.gender = role.gender;
				re.playerinfo.level = role.level;
				re.playerinfo.equipment = role.equipment;
			}
			Log(role != null ? "player info of " + Describe(role)
				: "no role " + getPlayerInfo.target_roleid + " for player info");
			Send(re);
		}

		/// <summary>The selected role's base info from the role store: level, VIP level and customize data.</summary>
		private void OnAcquireLoginInfo()
		{
			BaseInfoNotify notify = new BaseInfoNotify { level = (short)selected.level, VIP_level = selected.vip_level,
				customize_data = selected.config_data };
			Log("base info of " + Describe(selected) + ", " + notify.customize_data.size()
				+ " bytes of customize data");
			Send(new GameDataSend { data = notify.Encode() });
		}

		/// <summary>
		/// A room of the selected role's own: its entry as the room's member comes first, so that
		/// the client, host when the answer takes it into the waiting room, sends its scene, mode
		/// and song; then the answer, the request's hall, scene and type with the new room's id.
		/// </summary>
		private void OnRoomCreate(RoomCreate create)
		{
			room = realm.CreateRoom(selected);
			Log("room " + room.Id + " made by " + Describe(selected) + " in hall " + create.hallid
				+ ", scene " + create.roomscene);
			Send(new GameDataSend { data = new RoomMember_Re { info = Member(selected) }.Encode() });
			Send(new GameDataSend { data = new RoomCreate_Re { hallid = create.hallid, roomid = room.Id,
				roomtype = create.roomtype, roommode = create.roommode, roomscene = create.roomscene,
				itemid = create.itemid, stageid = create.stageid }.Encode() });
		}

		/// <summary>
		/// The room's operations the client sends, kept in the room and told back as room notices
		/// (5 the song, with the client's category and difficulty, 6 the mode, 10 the dance scene);
		/// the host's start (4) is told and answered with the dance start of the room's song,
		/// mode and scene for its members, on a new seed (dance type 0, a room's round: no vote,
		/// and its results go back to the waiting room).
		/// </summary>
		private void OnRoomOperate(RoomOperate operate)
		{
			RoomNotify notify = new RoomNotify { oper = operate.oper, roomid = room.Id, roleid = selected.id,
				para1 = operate.argument1 };
			switch (operate.oper)
			{
			case 5:
				room.Music = (int)operate.argument1;
				notify.para2 = operate.argument3;
				break;
			case 6:
				room.Mode = (int)operate.argument1;
				break;
			case 10:
				room.DanceScene = (int)operate.argument1;
				break;
			case 4:
				break;
			default:
				Log("not handled: room operation " + operate.oper);
				return;
			}
			Log("room " + room.Id + ": operation " + operate.oper + ", song " + room.Music + ", mode " + room.Mode
				+ ", dance scene " + room.DanceScene);
			Send(new GameDataSend { data = notify.Encode() });
			if (operate.oper == 4)
			{
				room.Started = true;
				DanceStart start = new DanceStart { musicid = room.Music, mode = room.Mode, scene = room.DanceScene,
					seed = random.Next() };
				foreach (GRoleInfo member in room.Members)
				{
					start.players.Add(new DanceRoleInfo { roleid = member.id, gender = member.gender });
				}
				Send(new GameDataSend { data = start.Encode() });
			}
		}

		/// <summary>
		/// The dancer's opening is done: the round's song starts in a second (the sync's
		/// countdown), and once the song's duration (its music template) has passed too, the
		/// round ends: MusicEnd ranks the room's members in their order.
		/// </summary>
		private void OnDanceStartConfirm()
		{
			const int countdown = 1;
			room.Started = false;
			Send(new GameDataSend { data = new DanceSync { sec = countdown }.Encode() });
			MusicTemplate song = Template.GetValue<MusicTemplate>(room.Music);
			if (song == null)
			{
				Log("room " + room.Id + ": no song " + room.Music + ", the round does not end");
				return;
			}
			Realm.Room round = room;
			roundEnd = new Timer(delegate
			{
				MusicEnd musicEnd = new MusicEnd();
				foreach (GRoleInfo member in round.Members)
				{
					musicEnd.scorelist.Add(new PlayerDanceScore { roleid = member.id,
						rank = (byte)(musicEnd.scorelist.Count + 1) });
				}
				Log("room " + round.Id + ": the song " + round.Music + " ended");
				try
				{
					Send(new GameDataSend { data = musicEnd.Encode() });
				}
				catch (Exception e)
				{
					Log(e.GetType().Name + ": " + e.Message);
				}
			}, null, (countdown + song.duration) * 1000, Timeout.Infinite);
		}

		/// <summary>A member's entry in the room: a dancer, player type 3 for the host, 2 for the others.</summary>
		private RoomRoleInfo Member(GRoleInfo role)
		{
			return new RoomRoleInfo { roleid = role.id, roomid = room.Id, name = role.name, gender = role.gender,
				level = (short)role.level, player_type = (sbyte)(role == room.Host ? 3 : 2) };
		}

		private void Send(Protocol p)
		{
			lock (sending)
			{
				SendLocked(p);
			}
		}

		private void SendLocked(Protocol p)
		{
			Octets data = p.Encode(new OctetsStream());
			if (deflater != null)
			{
				deflater.SetInput(data.getBytes());
				deflater.Flush();
				data = new Octets();
				byte[] buffer = new byte[4096];
				int n;
				while ((n = deflater.Deflate(buffer)) > 0)
				{
					data.insert(data.size(), buffer, 0, n);
				}
			}
			output.Update(data);
			socket.Send(data.array(), data.size(), SocketFlags.None);
			Log("sent " + p.GetType().Name);
		}

		private void Log(string line)
		{
			Program.Log("#" + sid + " " + line);
		}

		private static string Describe(GRoleInfo role)
		{
			return role.id > 0 ? "role " + role.id + " '" + role.name.getString() + "'" : "no role";
		}

		private static Octets Random16()
		{
			return LANRAREL.Common.Security.Security.Create("RANDOM").Update(new Octets(new byte[16]));
		}

		private static Octets Hmac(Octets key, Octets data)
		{
			HMAC_MD5Hash hmac = new HMAC_MD5Hash();
			hmac.SetParameter(key);
			hmac.Update(data);
			return hmac.Final(new Octets());
		}

		private static LANRAREL.Common.Security.Security Cipher(string name, Octets key)
		{
			LANRAREL.Common.Security.Security security = LANRAREL.Common.Security.Security.Create(name);
			security.SetParameter(key);
			return security;
		}
	}
}
