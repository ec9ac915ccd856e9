using System.Collections.Generic;
using LANRAREL.Rpcdata;

namespace Gameplay
{
	/// <summary>
	/// The page of the wait hall's room list last sent by the server. ilv fires once a new page is
	/// in.
	/// </summary>
	public class RoomListService
	{
		public delegate void RoomListChanged(RoomListService info);

		public event RoomListChanged ilv;

		private static readonly RoomListService instance = new RoomListService();

		private readonly List<RoomBriefInfo> rooms = new List<RoomBriefInfo>();

		private int totalRooms;

		private int rangeStart;

		private int rangeEnd;

		private byte idleOnly;

		public static RoomListService c()
		{
			return instance;
		}

		public void b(int total)
		{
			totalRooms = total;
		}

		public void c(int start)
		{
			rangeStart = start;
		}

		public void d(int end)
		{
			rangeEnd = end;
		}

		public void a(byte inIdle)
		{
			idleOnly = inIdle;
		}

		public void d()
		{
			rooms.Clear();
		}

		public void a(IEnumerable<RoomBriefInfo> list)
		{
			rooms.AddRange(list);
			if (ilv != null)
			{
				ilv(this);
			}
		}

		public int f()
		{
			return totalRooms;
		}

		public int g()
		{
			return rangeStart;
		}

		public List<RoomBriefInfo> Rooms()
		{
			return rooms;
		}
	}
}
