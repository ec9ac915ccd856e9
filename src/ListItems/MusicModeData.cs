/*
 * Pairs a game mode with its display name, which is looked up once from the mode catalog at
 * construction.
 */
using Metadata;
using DanceGame;

namespace ListItems
{
	public class MusicModeData : ListItemData
	{
		public GameMode Mode;
		public string ModeName;
		
		public MusicModeData(GameMode u)
		{
			this.Mode = u;
			this.ModeName = ModeVisualCatalog.Instance().GetName(u);
		}
	}
}
