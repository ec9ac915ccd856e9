namespace Gameplay
{
	/// <summary>
	/// A room to join: its id and the logic id players see.
	/// </summary>
	public class RoomTarget
	{
		public int RoomId;

		public int LogicId;

		public int a
		{
			get { return RoomId; }
		}
	}
}
