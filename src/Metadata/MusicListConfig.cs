/*
 * Holds the label text for each music list category, from the whole list and favorites through the
 * language, mood and style groups. Every label is an optional string: a Boolean flag precedes it,
 * and when the flag is clear the field stays null and no string is read.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	[Serializable]
	internal class MusicListConfig : Config
	{
		public string all;
		public string recommend;
		public string favorites;

		//最新歌曲
		public string New;

		//语种 华语、欧美、日韩、其他
		public string chinese;
		public string occident;
		public string japanKorea;
		public string other;

		//情歌类 浪漫、心动、想念、伤感
		public string romantic;
		public string heart;
		public string miss;
		public string sad;
		//心情类 怀念、快乐、沉静、清新
		public string recall;
		public string cheerful;
		public string quiet;
		public string soundsOfNature;
		//爱情类 晴天、动心、热恋、搭档
		public string fine;
		public string love;
		public string dynamic;
		public string top;
		//婚恋类 分手、婚嫁、流行
		public string breakUp;
		public string marry;
		public string popular;





		//心情类 欢愉
		public string danceMusic;
		//风格类 摇滚、拉丁、爵士、蓝调、R&B、嘻哈、乡村、古典
		public string rock;
		public string latin;
		public string jazz;
		public string blues;
		public string rnb;
		public string hiphop;
		public string rural;
		public string classical;

		//随机音乐
		public string random;

		public MusicListConfig()
		{}

		/// <summary>
		/// Reads follow the field names in case-insensitive alphabetical order, so declaration
		/// order and the grouping comments above have no effect on the stream layout. Adding a
		/// category means inserting its read at the position the stream gives it. Appending it at
		/// the end instead would misalign it and every read after it, producing wrong values or a
		/// failed load.
		/// </summary>
		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) { all = reader.ReadString(); }
			if (reader.ReadBoolean()) { blues = reader.ReadString(); }
			if (reader.ReadBoolean()) { breakUp = reader.ReadString(); }
			if (reader.ReadBoolean()) { cheerful = reader.ReadString(); }
			if (reader.ReadBoolean()) { chinese = reader.ReadString(); }
			if (reader.ReadBoolean()) { classical = reader.ReadString(); }
			if (reader.ReadBoolean()) { danceMusic = reader.ReadString(); }
			if (reader.ReadBoolean()) { dynamic = reader.ReadString(); }
			if (reader.ReadBoolean()) { favorites = reader.ReadString(); }
			if (reader.ReadBoolean()) { fine = reader.ReadString(); }
			if (reader.ReadBoolean()) { heart = reader.ReadString(); }
			if (reader.ReadBoolean()) { hiphop = reader.ReadString(); }
			if (reader.ReadBoolean()) { japanKorea = reader.ReadString(); }
			if (reader.ReadBoolean()) { jazz = reader.ReadString(); }
			if (reader.ReadBoolean()) { latin = reader.ReadString(); }
			if (reader.ReadBoolean()) { love = reader.ReadString(); }
			if (reader.ReadBoolean()) { marry = reader.ReadString(); }
			if (reader.ReadBoolean()) { miss = reader.ReadString(); }
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
			// New is read right after name, because its capital letter does not move it ahead of
			// the lowercase fields.
			if (reader.ReadBoolean()) { New = reader.ReadString(); }
			if (reader.ReadBoolean()) { occident = reader.ReadString(); }
			if (reader.ReadBoolean()) { other = reader.ReadString(); }
			if (reader.ReadBoolean()) { popular = reader.ReadString(); }
			if (reader.ReadBoolean()) { quiet = reader.ReadString(); }
			// random sits between quiet and recall here, even though it is declared last.
			if (reader.ReadBoolean()) { random = reader.ReadString(); }
			if (reader.ReadBoolean()) { recall = reader.ReadString(); }
			if (reader.ReadBoolean()) { recommend = reader.ReadString(); }
			if (reader.ReadBoolean()) { rnb = reader.ReadString(); }
			if (reader.ReadBoolean()) { rock = reader.ReadString(); }
			if (reader.ReadBoolean()) { romantic = reader.ReadString(); }
			if (reader.ReadBoolean()) { rural = reader.ReadString(); }
			if (reader.ReadBoolean()) { sad = reader.ReadString(); }
			if (reader.ReadBoolean()) { soundsOfNature = reader.ReadString(); }
			if (reader.ReadBoolean()) { top = reader.ReadString(); }
		}
	}
}
