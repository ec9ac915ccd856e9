/*
 * Five track kinds numbered 0 to 4; h, i and j alias Notes, Lines and Words.
 */
namespace DanceGame
{
	public enum TrackType
	{
		Blocks,
		Notes,
		Lines,
		Words,
		Hit,
		h = Notes,
		i = Lines,
		j = Words
	}
}
