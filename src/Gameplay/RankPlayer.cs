namespace Gameplay
{
	/// <summary>
	/// One member of the current room as the room lists hold it: role id, name, gender, level,
	/// team, kind, state and score.
	/// </summary>
	public class RankPlayer
	{
		public long roleId;

		public string name;

		public sbyte gender;

		public int level;

		public int team;

		/// <summary>
		/// The member's kind in the room, the server's player type: 1 looker, 2 dancer, 3 host.
		/// </summary>
		public int status;

		/// <summary>
		/// The member's state in the room, the server's status: 2 ready.
		/// </summary>
		public int state;

		public int score;

		public long a { get { return roleId; } set { roleId = value; } }
		public long RoleId { get { return roleId; } set { roleId = value; } }
		public long Roleid { get { return roleId; } set { roleId = value; } }
		public long Id { get { return roleId; } set { roleId = value; } }
		public long id { get { return roleId; } set { roleId = value; } }
		public long PlayerId { get { return roleId; } set { roleId = value; } }
		public long pid { get { return roleId; } set { roleId = value; } }
		public string ilw { get { return name; } set { name = value; } }
		public string Name { get { return name; } set { name = value; } }
		public string roleName { get { return name; } set { name = value; } }
		public string nick { get { return name; } set { name = value; } }
		public sbyte ilx { get { return gender; } set { gender = value; } }
		public sbyte _gender { get { return gender; } set { gender = value; } }
		public sbyte Gender { get { return gender; } set { gender = value; } }
		public int b { get { return level; } set { level = value; } }
		public int Level { get { return level; } set { level = value; } }
		public int e { get { return team; } set { team = value; } }
		public int TeamNum { get { return team; } set { team = value; } }
		public int TeamId { get { return team; } set { team = value; } }
		public int TeamIndex { get { return team; } set { team = value; } }
		public int c { get { return state; } set { state = value; } }
		public int Tag { get { return status; } set { status = value; } }
		public int layout { get { return status; } set { status = value; } }
		public int PlayerState { get { return state; } set { state = value; } }
		public int Score { get { return score; } set { score = value; } }
	}
}
