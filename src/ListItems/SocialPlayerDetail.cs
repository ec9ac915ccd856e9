/*
 * Extends a social player with slot, win count and remark fields.
 */
namespace ListItems
{
	public class SocialPlayerDetail : SocialPlayer
	{
		public int Slot;
		public int Wins;
		public string Remark;
	}
}
