/*
 * Holds one social relation as fields plus a category bit set in which each SocialCategory value
 * owns bit 1 << value; copies are made field by field.
 */
namespace ListItems
{
	public class SocialPlayer
	{
		public long RoleId;
		public int Categories;
		public string Name;
		public int Level;
		public int Job;
		public int Gender;
		public int Server;
		public bool IsOnline;
		public int Score;
		public int Rank;

		public void AddCategory(SocialCategory category)
		{
			// Sets the bit only; e.g. Categories 1 (Friends) plus Blocked gives 1 | 2 = 3.
			Categories |= 1 << (int)category;
		}

		public bool HasCategory(SocialCategory category)
		{
			return (Categories & (1 << (int)category)) != 0;
		}

		public void ToggleCategory(SocialCategory category)
		{
			// Only clears a bit that is set; an unset category stays unset.
			if (HasCategory(category))
			{
				Categories ^= 1 << (int)category;
			}
		}

		/// <summary>
		/// Always returns a base SocialPlayer, so a SocialPlayerDetail's Slot, Wins and Remark are
		/// not carried over.
		/// </summary>
		public SocialPlayer Clone()
		{
			var copy = new SocialPlayer();
			copy.RoleId = RoleId;
			copy.Categories = Categories;
			copy.Name = Name;
			copy.Level = Level;
			copy.Job = Job;
			copy.Gender = Gender;
			copy.Server = Server;
			copy.IsOnline = IsOnline;
			copy.Score = Score;
			copy.Rank = Rank;
			return copy;
		}

		public void CopyFrom(SocialPlayer other)
		{
			RoleId = other.RoleId;
			Categories = other.Categories;
			Name = other.Name;
			Level = other.Level;
			Job = other.Job;
			Gender = other.Gender;
			Server = other.Server;
			IsOnline = other.IsOnline;
			Score = other.Score;
			Rank = other.Rank;
		}

		public enum SocialCategory
		{
			Friends = 0,
			Blocked = 1,
			Recommended = 2,
			Pending = 3,
			Applied = 4,
			Invited = 5,
			Lover = 6,
		}
	}
}
