/*
 * Defines two small text configs loaded from a binary stream. RandMusicLabelConfig reads the
 * inherited name and then a flagged array of strings in which each element has its own presence
 * flag, so individual labels can be null. MusicString reads four optional prompt strings, with
 * name placed between invalid_music_mode and on_fail_download_prompt.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	[Serializable]
	internal class RandMusicLabelConfig : Config
	{
		public string[] strings;

		public RandMusicLabelConfig() 
		{}

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
			if (reader.ReadBoolean())
			{
				strings = new string[reader.ReadInt32()];
				for (int i_strings = 0; i_strings < strings.Length; i_strings++)
				{
					if (reader.ReadBoolean()) { strings[i_strings] = reader.ReadString(); }
				}
			}
		}
	}


	[Serializable]
	internal class MusicString : Config
	{
		public string favorite;
		public string cancel;
		public string on_fail_download_prompt;
		public string invalid_music_mode;
		public MusicString()
		{}

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) { cancel = reader.ReadString(); }
			if (reader.ReadBoolean()) { favorite = reader.ReadString(); }
			if (reader.ReadBoolean()) { invalid_music_mode = reader.ReadString(); }
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
			if (reader.ReadBoolean()) { on_fail_download_prompt = reader.ReadString(); }
		}
	}
}
