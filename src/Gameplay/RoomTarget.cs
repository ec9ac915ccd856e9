namespace Gameplay
{
	/// <summary>
	/// A room to join or show: its id, the logic id players see, and what its brief tells (room
	/// type, game mode, players and spectators of each team); those stay 0 when unknown.
	/// </summary>
	public class RoomTarget
	{
		public int RoomId;

		public int LogicId;

		public int room_type;

		public int game_mode;

		public int blue_player_num;

		public int red_player_num;

		public int blue_spectator_num;

		public int red_spectator_num;

		public int a
		{
			get { return RoomId; }
		}
	}
}
