using System.Collections.Generic;
using ActivityControllers;

namespace Gameplay
{
	/// <summary>
	/// The lookers (spectators) of the current room.
	/// </summary>
	public class LookerManager : uuuu
	{
		private static readonly LookerManager instance = new LookerManager();

		public static LookerManager a()
		{
			return instance;
		}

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
			return c();
		}

		public RankPlayer GetInvitationByRoleID(long roleId)
		{
			return b(roleId);
		}
	}
}
