/*
 * Holds one shared list of the current room's lookers; both static accessors return the same
 * instance, and GetLookers returns the inherited GetList result.
 */
using System.Collections.Generic;
using ActivityControllers;

namespace Gameplay
{
	/// <summary>
	/// The lookers (spectators) of the current room.
	/// </summary>
	public class LookerManager : RoomPlayerList
	{
		/// <summary>
		/// Created once, when the class is initialized, and never replaced.
		/// </summary>
		private static readonly LookerManager instance = new LookerManager();

		public static LookerManager GetInstance()
		{
			return instance;
		}

		public static LookerManager Instance()
		{
			return instance;
		}

		public List<RankPlayer> GetLookers()
		{
			return GetList();
		}
	}
}
