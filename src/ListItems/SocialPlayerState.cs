/*
 * Value-type snapshot of a player's profile, match record and online state.
 */
namespace ListItems
{
	public struct SocialPlayerState
	{
		public long RoleId;
		public string Name;
		public int Server;
		public int Level;
		public sbyte Gender;
		public string Signature;
		public byte Flags;
		public string Status;
		public sbyte Tier;
		public int Score;
		public int Wins;
		public int Losses;
		public int Draws;
		public bool IsOnline;
		public sbyte Region;
		public int Rank;

		/// <summary>
		/// Copies all sixteen fields into a new struct; the string fields share the same immutable
		/// instances, and plain struct assignment gives the same result.
		/// </summary>
		public SocialPlayerState Clone()
		{
			var copy = new SocialPlayerState();
			copy.RoleId = RoleId;
			copy.Name = Name;
			copy.Server = Server;
			copy.Level = Level;
			copy.Gender = Gender;
			copy.Signature = Signature;
			copy.Flags = Flags;
			copy.Region = Region;
			copy.Status = Status;
			copy.Tier = Tier;
			copy.Score = Score;
			copy.Wins = Wins;
			copy.Losses = Losses;
			copy.Draws = Draws;
			copy.IsOnline = IsOnline;
			copy.Rank = Rank;
			return copy;
		}
	}
}
