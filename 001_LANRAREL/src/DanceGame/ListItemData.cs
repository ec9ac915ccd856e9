namespace DanceGame
{
	public class ListItemData
	{
	}
}
