/*
 * Holds two separate sets of integer settings loaded from a binary stream: per-hall default and
 * maximum music difficulties, and latency and delay values. Neither loader writes a presence flag
 * before its integers, so every integer is always read and only the inherited name is optional.
 * Reads follow the field names in alphabetical order rather than declaration order, so a new field
 * has to be read at the position the stream gives it.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	[Serializable]
	internal class HallMusicConfig : Config
	{
		public int newHandHallMusicMaxDifficulty;
		public int normalHallMusicMaxDifficulty;
		public int pvpHallMusicMaxDifficulty;
		public int freeHallMusicMaxDifficulty;

		public int newHandHallDefaultMusicDifficulty;
		public int normalHallDefaultMusicDifficulty;
		public int pvpHallDefaultMusicDifficulty;
		public int freeHallDefaultMusicDifficulty;
		public HallMusicConfig()
		{}

		protected override void _Load(BinaryReader reader)
		{
			// Each hall kind contributes two adjacent reads, the default difficulty before the
			// maximum, because of the alphabetical ordering.
			freeHallDefaultMusicDifficulty = reader.ReadInt32();
			freeHallMusicMaxDifficulty = reader.ReadInt32();
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
			newHandHallDefaultMusicDifficulty = reader.ReadInt32();
			newHandHallMusicMaxDifficulty = reader.ReadInt32();
			normalHallDefaultMusicDifficulty = reader.ReadInt32();
			normalHallMusicMaxDifficulty = reader.ReadInt32();
			pvpHallDefaultMusicDifficulty = reader.ReadInt32();
			pvpHallMusicMaxDifficulty = reader.ReadInt32();
		}
	}

	[Serializable]
	public class MusicLatencyConfig : Config
	{
		public int android_latency;
		public int ios_latency;
		public int dw_conductor_delay;
		public int custom_latency_upper;
		public int custom_latency_lower;
		public int android_latency_newhand;
		public int ios_latency_newhand;
		public int dw_conductor_delay_newhand;

		public MusicLatencyConfig()
		{}

		protected override void _Load(BinaryReader reader)
		{
			// Each _newhand value directly follows its base value because of the alphabetical
			// ordering, and name comes last.
			android_latency = reader.ReadInt32();
			android_latency_newhand = reader.ReadInt32();
			custom_latency_lower = reader.ReadInt32();
			custom_latency_upper = reader.ReadInt32();
			dw_conductor_delay = reader.ReadInt32();
			dw_conductor_delay_newhand = reader.ReadInt32();
			ios_latency = reader.ReadInt32();
			ios_latency_newhand = reader.ReadInt32();
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
		}
	}
}
