using DanceGame;

/// <summary>
/// One day row of the continuous login dialog: the award item ids and their counts, index for index.
/// </summary>
public class ContinuousLoginData : ListItemData
{
	public int[] counts;
	public int[] awards;
}
