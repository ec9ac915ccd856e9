/*
 * Plain data record for a recent contact, with a pin flag.
 */
namespace ListItems
{
	internal class RecentContact
	{
		public long RoleId;
		public string Name;
		public int Server;
		public int Level;
		public int Rank;
		public bool IsPinned;
	}
}
