using System.Collections.Generic;
using ActivityControllers;
using ListItems;
using Metadata;

namespace Gameplay
{
	/// <summary>
	/// Song queries of the music menus: one song by id, the songs of a group for a game mode and
	/// difficulty, and the player's collection.
	/// </summary>
	public static class SongLookup
	{
		private static readonly HashSet<int> collection = new HashSet<int>();

		public static MusicInfo GetMusic(int musicId)
		{
			return MusicCatalog.Instance().FindTrack(musicId);
		}

		public static MusicInfo GetSong(int musicId)
		{
			return GetMusic(musicId);
		}

		public static MusicInfo GetTotalSongInfo(int musicId)
		{
			return GetMusic(musicId);
		}

		public static MusicInfo GetMusic(int musicId, int difficulty, GameMode mode)
		{
			return MusicCatalog.Instance().FindVariant(musicId, difficulty);
		}

		public static bool IsCollection(int musicId)
		{
			return collection.Contains(musicId);
		}

		public static bool IsFavorite(int musicId)
		{
			return IsCollection(musicId);
		}

		/// <summary>
		/// The server's collection: the whole list, replacing the one held, or one song added or
		/// removed.
		/// </summary>
		public static void SetCollection(System.Collections.IEnumerable musicIds)
		{
			collection.Clear();
			foreach (int musicId in musicIds)
			{
				collection.Add(musicId);
			}
		}

		public static void SetCollection(int musicId, bool add)
		{
			if (add)
			{
				collection.Add(musicId);
			}
			else
			{
				collection.Remove(musicId);
			}
		}

		/// <summary>
		/// The songs of the mode's music type at the given difficulty: all of them, the new ones
		/// or the collected ones. A group with songs opens with its own entry, the random pick of
		/// the group: its id is negative, and the room reads it as the group (MusicInfo.EntrySubTable).
		/// </summary>
		public static List<MusicInfo> GetMusicList(MusicGroup group, GameMode mode, int difficulty)
		{
			List<MusicInfo> songs = new List<MusicInfo>();
			foreach (MusicInfo music in MusicCatalog.Instance().GetTracksOfType(ToMusicType(mode)))
			{
				if (music.DiffLevel != difficulty)
				{
					continue;
				}
				if ((group == MusicGroup.New && !music.isnewsong) || (group == MusicGroup.Favorite && !IsCollection(music.musicId)))
				{
					continue;
				}
				songs.Add(music);
			}
			if (songs.Count > 0)
			{
				songs.Insert(0, new MusicInfo { musicId = -1 - (int)group });
			}
			return songs;
		}

		/// <summary>
		/// One name a group, in MusicGroup's order: all, new, favorites, recommended (DLC), latin
		/// (LA) and random (All_In).
		/// </summary>
		public static string[] GetCategoryNames(GameMode mode)
		{
			MusicListConfig names = Config.Item<MusicListConfig>();
			return new string[] { names.all, names.New, names.favorites, names.recommend, names.latin, names.random };
		}

		/// <summary>
		/// The low 16 bits of the mode pick the songs: 101 bubble, 162 four-key, touch-flagged star
		/// modes star-touch, other star modes star.
		/// </summary>
		public static MusicType ToMusicType(GameMode mode)
		{
			switch ((int)mode & 0xFFFF)
			{
			case 101:
				return MusicType.Bubble;
			case 162:
				return MusicType.Vos;
			case 10:
			case 11:
				return ((int)mode & 0x40000) != 0 ? MusicType.StarTouch : MusicType.Star;
			default:
				return MusicType.Normal;
			}
		}
	}
}
