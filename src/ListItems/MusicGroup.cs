namespace ListItems
{
	/// <summary>
	/// The song groups of the choose-music list, in screen order; the value indexes the group
	/// names of SongLookup.GetCategoryNames.
	/// </summary>
	public enum MusicGroup
	{
		All,
		New,
		Favorite,
		DLC,
		LA,
		All_In
	}
}
