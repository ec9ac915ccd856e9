namespace DanceGame
{
	public static class BabyRequests
	{
	}
}
