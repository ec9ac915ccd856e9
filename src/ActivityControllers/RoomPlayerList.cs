using System;
using System.Collections;
using System.Collections.Generic;
using Gameplay;

namespace ActivityControllers
{
	/// <summary>
	/// A list of room players keyed by role id, with events for each player added, removed or
	/// refreshed and for the whole list cleared. The dancers (NoteRegistry) and the lookers
	/// (LookerManager) are each one.
	/// </summary>
	public class RoomPlayerList : IEnumerable<RankPlayer>
	{
		public delegate void RoleIdHandler(long roleId);

		public event RoleIdHandler PlayerAdded;
		public event RoleIdHandler PlayerRemoved;
		public event RoleIdHandler PlayerRefreshed;
		public event Action Cleared;

		private readonly List<RankPlayer> players = new List<RankPlayer>();

		/// <summary>
		/// Adds the player, replacing an entry with the same role id, which counts as a refresh.
		/// </summary>
		public void Add(RankPlayer player)
		{
			int index = players.FindIndex(p => p.a == player.a);
			if (index >= 0)
			{
				players[index] = player;
				if (PlayerRefreshed != null)
				{
					PlayerRefreshed(player.a);
				}
				return;
			}
			players.Add(player);
			if (PlayerAdded != null)
			{
				PlayerAdded(player.a);
			}
		}

		public RankPlayer Find(long roleId)
		{
			return players.Find(p => p.a == roleId);
		}

		/// <summary>
		/// Removes the player with this role id, if held, and tells the removal listeners.
		/// </summary>
		public void Remove(long roleId)
		{
			if (players.RemoveAll(p => p.a == roleId) > 0 && PlayerRemoved != null)
			{
				PlayerRemoved(roleId);
			}
		}

		public List<RankPlayer> GetList()
		{
			return players;
		}

		public void Clear()
		{
			players.Clear();
			if (Cleared != null)
			{
				Cleared();
			}
		}

		public IEnumerator<RankPlayer> GetEnumerator()
		{
			return players.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
