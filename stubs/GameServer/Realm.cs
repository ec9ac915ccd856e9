// Stand-in for the game server's account and role store: the one account the server starts with,
// the roles created during the run (each with the customize data its client set, as the role's
// config data, and its continuous login: the days it entered the world on and the days' rewards
// claimed) and the rooms made (id, host, members, mode, song, dance scene), kept in memory and
// shared by every link.
using System.Collections.Generic;
using System.Text;
using System.Threading;
using LANRAREL.Common;
using LANRAREL.Common.Security;
using LANRAREL.Rpcdata;

namespace GameServer
{
	internal sealed class Realm
	{
		public const int ZoneId = 1;

		public readonly string Account;
		private readonly string password;
		private readonly List<GRoleInfo> roles = new List<GRoleInfo>();
		private readonly Dictionary<long, AccumulateLoginStatus> logins = new Dictionary<long, AccumulateLoginStatus>();
		private long lastRoleId;
		private int lastRoomId;

		/// <summary>A room as the server keeps it: made by its host, with the mode, song and dance scene chosen in it.</summary>
		public sealed class Room
		{
			public int Id;
			public GRoleInfo Host;
			public readonly List<GRoleInfo> Members = new List<GRoleInfo>();
			public int Mode;
			public int Music;
			public int DanceScene;
			public bool Started;
		}

		public Realm(string account, string password)
		{
			Account = account;
			this.password = password;
		}

		/// <summary>
		/// The key both sides derive the link's keys from: MD5 of the account's and the password's
		/// bytes, as the client's inner platform builds it; null for an unknown account.
		/// </summary>
		public Octets PasswordHash(string account)
		{
			if (account != Account)
			{
				return null;
			}
			MD5Hash md5 = new MD5Hash();
			md5.Update(new Octets(Encoding.UTF8.GetBytes(account)));
			md5.Update(new Octets(Encoding.UTF8.GetBytes(password)));
			return md5.Final(new Octets());
		}

		public int RoleCount
		{
			get { lock (roles) return roles.Count; }
		}

		public GRoleInfo RoleAt(int index)
		{
			lock (roles) return index >= 0 && index < roles.Count ? roles[index] : null;
		}

		public GRoleInfo FindRole(long id)
		{
			lock (roles) return roles.Find(r => r.id == id);
		}

		/// <summary>
		/// The role's continuous login as it enters the world at the given time: a calendar day
		/// it had not entered on counts as its next day, logged in; the days claimed stay.
		/// </summary>
		public AccumulateLoginStatus EnterWorld(GRoleInfo role, int now)
		{
			const int day = 24 * 3600;
			lock (roles)
			{
				if (!logins.TryGetValue(role.id, out AccumulateLoginStatus status))
				{
					logins[role.id] = status = new AccumulateLoginStatus();
				}
				if (role.lastlogin_time / day != now / day)
				{
					status.day++;
					status.login_status |= 1 << (status.day - 1);
				}
				role.lastlogin_time = now;
				return (AccumulateLoginStatus)status.Clone();
			}
		}

		/// <summary>
		/// The given day's reward of the role's continuous login, claimed when that day is logged
		/// in and not claimed yet: the day marked claimed, and true.
		/// </summary>
		public bool ClaimLoginReward(GRoleInfo role, int dayNumber)
		{
			int bit = 1 << (dayNumber - 1);
			lock (roles)
			{
				AccumulateLoginStatus status = logins[role.id];
				if ((status.login_status & bit) == 0 || (status.reward_status & bit) != 0)
				{
					return false;
				}
				status.reward_status |= bit;
				return true;
			}
		}

		/// <summary>A new room of the next id, whose host is its one member.</summary>
		public Room CreateRoom(GRoleInfo host)
		{
			Room room = new Room { Id = Interlocked.Increment(ref lastRoomId), Host = host };
			room.Members.Add(host);
			return room;
		}

		/// <summary>A new level 1 role of the given name and gender, or null when the name is taken.</summary>
		public GRoleInfo CreateRole(GRoleBasic basic, int createTime)
		{
			lock (roles)
			{
				if (roles.Exists(r => r.name.Equals(basic.name)))
				{
					return null;
				}
				GRoleInfo role = new GRoleInfo();
				role.id = ++lastRoleId;
				role.server_id = ZoneId;
				role.name = basic.name;
				role.gender = basic.gender;
				role.level = 1;
				role.status = 1;
				role.create_time = createTime;
				roles.Add(role);
				return role;
			}
		}
	}
}
