namespace DanceGame
{
	public class BabyManager
	{
	}
}
