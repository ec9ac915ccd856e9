namespace DanceGame
{
	public static class PlayRoomScene
	{
	}
}
