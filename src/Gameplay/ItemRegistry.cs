/*
 * Keeps players in one shared dictionary keyed by player id, reached through GetInstance, which
 * creates the single instance on its first call. Lookups, adds and removes all go through that
 * dictionary, and enumerating the registry walks its values. A separate holder slot stores a
 * LocalPlayer without adding it to the dictionary.
 */
using System.Collections;
using System.Collections.Generic;

namespace Gameplay
{
	internal class ItemRegistry : IEnumerable, IEnumerable<Player>
	{
		protected ItemRegistry()
		{
		}

		IEnumerator<Player> IEnumerable<Player>.GetEnumerator()
		{
			return _players.Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _players.Values.GetEnumerator();
		}

		public static ItemRegistry GetInstance()
		{
			if (_instance == null)
			{
				_instance = new ItemRegistry();
			}
			return _instance;
		}

		public bool Contains(Player player)
		{
			if (player == null)
			{
				return false;
			}
			return ContainsId(player.GetId());
		}

		public bool ContainsId(long id)
		{
			var player = FindById(id);
			var found = player != null;
			return found;
		}

		public Player FindById(long id)
		{
			Player player = null;
			_players.TryGetValue(id, out player);
			return player;
		}

		public Player FindByName(string name)
		{
			// Linear scan returning the first player whose display name matches, in dictionary
			// order; no match gives null.
			foreach (var player in _players.Values)
			{
				if (name == player.DisplayName())
				{
					return player;
				}
			}
			return null;
		}

		public bool Add(Player player)
		{
			if (player == null)
			{
				return false;
			}
			// Returns true whether it stores the player or an entry with that id already exists;
			// the existing entry is kept, not replaced, and only null gives false.
			var exists = Contains(player);
			if (exists)
			{
				return true;
			}
			_players.Add(player.GetId(), player);
			return true;
		}

		public bool RemoveById(long id)
		{
			return _players.Remove(id);
		}

		public bool Remove(Player player)
		{
			if (player == null)
			{
				return false;
			}
			return RemoveById(player.GetId());
		}

		public void Clear2()
		{
			// GetItems returns the live dictionary, so this empties the registry itself.
			GetItems().Clear();
		}

		public void DetachAll()
		{
			foreach (var player in _players.Values)
			{
				player.ActionContext(null);
			}
		}

		/// <summary>
		/// Every player other than the one whose id matches LocalPlayer.GetInstance() is cast to
		/// ElsePlayerController, so each such entry must be of that type.
		/// </summary>
		public void DisableOthers()
		{
			foreach (var player in _players.Values)
			{
				if (player.GetId() != LocalPlayer.GetInstance().GetId())
				{
					var controller = player as ElsePlayerController;
					controller.ResetPlayer(false);
					controller.SetWaiting(false);
				}
			}
		}

		public LocalPlayer GetHolder()
		{
			return _holder;
		}

		public void SetHolder(LocalPlayer holder)
		{
			_holder = holder;
		}

		public int GetCount()
		{
			return _players.Count;
		}

		public Dictionary<long, Player> GetItems()
		{
			// Callers get the registry's own dictionary; changes made through it change the
			// registry, and changing it while the registry is enumerated throws.
			return _players;
		}

		private static ItemRegistry _instance;
		private Dictionary<long, Player> _players = new Dictionary<long, Player>();
		private LocalPlayer _holder;
	}
}
