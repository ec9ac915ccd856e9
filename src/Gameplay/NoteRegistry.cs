using System.Collections.Generic;

namespace Gameplay
{
	/// <summary>
	/// The dancers of the current room, keyed by role id.
	/// </summary>
	public class NoteRegistry : ActivityControllers.RoomPlayerList
	{
		private static readonly NoteRegistry instance = new NoteRegistry();

		public static NoteRegistry GetInstance()
		{
			return instance;
		}

		public static NoteRegistry Instance()
		{
			return instance;
		}

		public List<RankPlayer> GetPlayers()
		{
			return GetList();
		}

		public List<RankPlayer> GetRankPlayers()
		{
			return GetList();
		}

		public List<RankPlayer> GetMembers()
		{
			return GetList();
		}

		public RankPlayer FindPlayer(long roleId)
		{
			return Find(roleId);
		}

		public RankPlayer GetPlayer(long roleId)
		{
			return Find(roleId);
		}

		public RankPlayer GetRoomMember(long roleId)
		{
			return Find(roleId);
		}

		/// <summary>
		/// An empty entry stands in for a role that is not in the room.
		/// </summary>
		public RankPlayer GetNoException(long roleId)
		{
			return Find(roleId) ?? new RankPlayer();
		}

		public void AddPlayer(RankPlayer player)
		{
			Add(player);
		}
	}
}
