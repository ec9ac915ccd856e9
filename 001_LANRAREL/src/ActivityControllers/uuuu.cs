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
	public class uuuu : IEnumerable<RankPlayer>
	{
		public delegate void vvvv(long roleId);

		public event vvvv ilz;
		public event vvvv imb;
		public event vvvv ima;
		public event Action imc;

		private readonly List<RankPlayer> players = new List<RankPlayer>();

		/// <summary>
		/// Adds the player, replacing an entry with the same role id, which counts as a refresh.
		/// </summary>
		public void a(RankPlayer player)
		{
			int index = players.FindIndex(p => p.a == player.a);
			if (index >= 0)
			{
				players[index] = player;
				if (ima != null)
				{
					ima(player.a);
				}
				return;
			}
			players.Add(player);
			if (ilz != null)
			{
				ilz(player.a);
			}
		}

		public RankPlayer b(long roleId)
		{
			return players.Find(p => p.a == roleId);
		}

		/// <summary>
		/// Removes the player with this role id, if held, and tells the removal listeners.
		/// </summary>
		public void Remove(long roleId)
		{
			if (players.RemoveAll(p => p.a == roleId) > 0 && imb != null)
			{
				imb(roleId);
			}
		}

		public List<RankPlayer> c()
		{
			return players;
		}

		public void a()
		{
			players.Clear();
			if (imc != null)
			{
				imc();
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
