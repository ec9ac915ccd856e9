/*
 * Keeps the latest page of the room list, with its paging values, in one shared instance. The
 * setters only store values. AddRooms appends the rooms and then raises ListChanged.
 */
using System.Collections.Generic;
using LANRAREL.Rpcdata;

namespace Gameplay
{
	/// <summary>
	/// The page of the wait hall's room list last sent by the server. ListChanged fires once a new
	/// page is in.
	/// </summary>
	public class RoomListService
	{
		public delegate void RoomListChanged(RoomListService info);

		public event RoomListChanged ListChanged;

		private static readonly RoomListService instance = new RoomListService();

		private readonly List<RoomBriefInfo> rooms = new List<RoomBriefInfo>();

		private int totalRooms;

		private int rangeStart;

		private int rangeEnd;

		/// <summary>
		/// Stored by SetIdleOnly; no getter reads it here.
		/// </summary>
		private byte idleOnly;

		public static RoomListService GetInstance()
		{
			return instance;
		}

		public void SetTotalRooms(int total)
		{
			totalRooms = total;
		}

		public void SetRangeStart(int start)
		{
			rangeStart = start;
		}

		public void SetRangeEnd(int end)
		{
			rangeEnd = end;
		}

		public void SetIdleOnly(byte inIdle)
		{
			idleOnly = inIdle;
		}

		public void ClearRooms()
		{
			rooms.Clear();
		}

		/// <summary>
		/// Appends without clearing, so a new page needs ClearRooms first. ListChanged is raised
		/// after every call, even when the list is empty.
		/// </summary>
		public void AddRooms(IEnumerable<RoomBriefInfo> list)
		{
			rooms.AddRange(list);
			// The event is null while nobody subscribes.
			if (ListChanged != null)
			{
				ListChanged(this);
			}
		}

		public int GetTotalRooms()
		{
			return totalRooms;
		}

		public int GetRangeStart()
		{
			return rangeStart;
		}

		/// <summary>
		/// Returns the held list itself, so a caller's changes reach the service.
		/// </summary>
		public List<RoomBriefInfo> Rooms()
		{
			return rooms;
		}
	}
}
