// Stand-in for one client connection of the game's server: the link handshake the client expects
// (challenge, response, key exchange, online announce), then keep-alive, server time, role list,
// role creation, role selection, entering the world, player info and login info (the role's base
// info), each answer computed from the request and the role store, which also keeps each role's
// customize data the client sets.
// Once keys are exchanged, what the client sends is ARCFOUR-enciphered, and what is sent to it is
// raw deflate (one stream for the session) then ARCFOUR. Other requests are logged and left unanswered.
using System;
using System.Net.Sockets;
using System.Text;
using ICSharpCode.SharpZipLib.Zip.Compression;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Common.Security;
using LANRAREL.IO;
using LANRAREL.Rpcdata;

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
				Send(new GetServerTime_Re { localsid = getServerTime.localsid, servertime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds() });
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
			case GameDataSend gameDataSend:
				Command command = Command.Decode(gameDataSend.data);
				switch (command)
				{
				case AcquireLoginInfo _:
					OnAcquireLoginInfo();
					break;
				case PlayerCustomizeDataSet customizeDataSet:
					// The role store keeps the client's customize data as the role's config data.
					selected.config_data = customizeDataSet.customize_data;
					Log("customize data of " + Describe(selected) + " kept, " + selected.config_data.size() + " bytes");
					break;
				default:
					Log("not handled: command " + (command != null ? command.GetType().Name + " (" + command.type + ")" : "that does not decode"));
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
				Send(new ErrorInfo { retcode = WrongPassword, info = new Octets(Encoding.UTF8.GetBytes("wrong account or password")) });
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
			Send(new OnlineAnnounce { userid = new Octets(Encoding.UTF8.GetBytes(account)), localsid = (uint)sid, zoneid = Realm.ZoneId });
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
			Log(selected != null ? "role selected: " + Describe(selected) + ", line " + selectRole.lineid : "no role " + selectRole.roleid + " to select");
			Send(new SelectRole_Re { retcode = selected != null ? 0 : Failed });
		}

		private void OnEnterWorld(EnterWorld enterWorld)
		{
			bool ok = selected != null && selected.id == enterWorld.roleid;
			Log(ok ? "role " + enterWorld.roleid + " entered the world" : "role " + enterWorld.roleid + " was not selected");
			Send(new EnterWorld_Re { retcode = ok ? 0 : Failed, localsid = (uint)sid, roleid = enterWorld.roleid });
		}

		/// <summary>
		/// The brief info of the asked role from the role store, with the request's ids and
		/// client_data (the client's ticket) echoed; NotOnline when the store has no such role.
		/// </summary>
		private void OnGetPlayerInfo(GetPlayerInfo getPlayerInfo)
		{
			GRoleInfo role = realm.FindRole(getPlayerInfo.target_roleid);
			GetPlayerInfo_Re re = new GetPlayerInfo_Re { retcode = role != null ? 0 : NotOnline, roleid = getPlayerInfo.roleid, target_roleid = getPlayerInfo.target_roleid, client_data = getPlayerInfo.client_data, localsid = sid };
			if (role != null)
			{
				re.playerinfo.id = role.id;
				re.playerinfo.server_id = role.server_id;
				re.playerinfo.name = role.name;
				re.playerinfo.gender = role.gender;
				re.playerinfo.level = role.level;
				re.playerinfo.equipment = role.equipment;
			}
			Log(role != null ? "player info of " + Describe(role) : "no role " + getPlayerInfo.target_roleid + " for player info");
			Send(re);
		}

		/// <summary>The selected role's base info from the role store: level, VIP level and customize data.</summary>
		private void OnAcquireLoginInfo()
		{
			BaseInfoNotify notify = new BaseInfoNotify { level = (short)selected.level, VIP_level = selected.vip_level, customize_data = selected.config_data };
			Log("base info of " + Describe(selected) + ", " + notify.customize_data.size() + " bytes of customize data");
			Send(new GameDataSend { data = notify.Encode() });
		}

		private void Send(Protocol p)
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
