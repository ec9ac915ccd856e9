using DanceGame;
using Gameplay;
using UnityEngine;

namespace ListItems
{
	/// <summary>
	/// One song row of the choose-music list: the song, its cover once loaded, and whether the row
	/// is checked.
	/// </summary>
	public class MusicItem : ListItemData
	{
		public MusicInfo song;
		public Texture SongCover;
		public bool isChoose;

		public MusicItem(MusicInfo song)
		{
			this.song = song;
		}
	}
}
