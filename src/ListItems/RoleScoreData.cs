/*
 * Wraps one networked dance score as list row data, adding the player and avatar looked up by the
 * score's role id.
 */
using DanceGame;
using Gameplay;
namespace ListItems
{
	public class RoleScoreData : ListItemData
	{
		public RankPlayer Role;
		public DanceRole Avatar;
		public LANRAREL.Rpcdata.PlayerDanceScore DanceScore;
		public bool IsSelected;
		public bool IsFailed;
		
		public RoleScoreData(LANRAREL.Rpcdata.PlayerDanceScore danceScore) {
			Role = NoteRegistry.GetInstance().GetPlayer(danceScore.roleid);
			Avatar = ActorRegistry.GetInstance().Get(danceScore.roleid);
			DanceScore = danceScore;
		}
	}
}
