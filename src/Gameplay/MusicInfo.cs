using Metadata;

namespace Gameplay
{
	/// <summary>
	/// A song as the music lists use it, taken from its MusicTemplate.
	/// </summary>
	public class MusicInfo
	{
		public int musicId;

		public string musicFile;

		public string SongName;

		public string singer_name;

		public float bpm;

		public int DiffLevel;

		public Difficulty Difficulty;

		public int musicLength;

		public MusicType musicType;

		public MusicStyle musicStyle;

		public bool isnewsong;

		public bool isrecommendsong;

		public bool freeMusic;

		public bool needBuy;

		public MusicInfo()
		{
		}

		public MusicInfo(MusicTemplate template)
		{
			musicId = template.id;
			musicFile = template.file;
			SongName = template.musicName;
			singer_name = template.artist;
			bpm = template.bpm;
			DiffLevel = template.difficultyLev;
			Difficulty = template.difficulty;
			musicLength = template.duration;
			musicType = template.type;
			musicStyle = template.style;
			isnewsong = template.isNew;
			isrecommendsong = template.isRecommend;
		}

		public int a { get { return musicId; } set { musicId = value; } }
		public int MusicId { get { return musicId; } set { musicId = value; } }
		public int SongId { get { return musicId; } set { musicId = value; } }
		public int songid { get { return musicId; } set { musicId = value; } }
		public int uid { get { return musicId; } }
		/// <summary>
		/// What the room's slot takes (WaitRoomWorld.SwitchRoomSlot): a song's id, or for a group's
		/// own entry (id -1 - group, see SongLookup) minus the group, which the slot reads as that group.
		/// </summary>
		public int EntrySubTable { get { return musicId > 0 ? musicId : musicId + 1; } }
		public string c { get { return musicFile; } }
		public string DanceFile { get { return musicFile; } }
		public int Level { get { return DiffLevel; } }
		public string gtm { get { return singer_name; } }
		public int gty { get { return DiffLevel; } }
		public string gtl { get { return SongName; } }
		public string song_name { get { return SongName; } }
	}
}
