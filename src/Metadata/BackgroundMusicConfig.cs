/*
 * Loads three lists of integer music ids from a binary stream, reading the inherited name between
 * the first list and the other two. Each list is guarded by a Boolean presence flag, and when that
 * flag is clear the field stays null on a new instance.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	/// <summary>
	/// 背景音乐衔接
	/// </summary>
	[Serializable]
	internal class BackgroundMusicConfig : Config
	{
		public int[] loginMusics;
		public int[] waitHallMusics;
		public int[] waitRoomMusics;
		public BackgroundMusicConfig()
		{}

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean())
			{
				// A count of zero gives an empty, non-null array, and a negative count makes the
				// allocation throw OverflowException.
				loginMusics = new int[reader.ReadInt32()];
				for (int i_loginMusics = 0; i_loginMusics < loginMusics.Length; i_loginMusics++)
				{
					loginMusics[i_loginMusics] = reader.ReadInt32();
				}
			}
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
			if (reader.ReadBoolean())
			{
				waitHallMusics = new int[reader.ReadInt32()];
				for (int i_waitHallMusics = 0; i_waitHallMusics < waitHallMusics.Length; i_waitHallMusics++)
				{
					waitHallMusics[i_waitHallMusics] = reader.ReadInt32();
				}
			}
			if (reader.ReadBoolean())
			{
				waitRoomMusics = new int[reader.ReadInt32()];
				for (int i_waitRoomMusics = 0; i_waitRoomMusics < waitRoomMusics.Length; i_waitRoomMusics++)
				{
					waitRoomMusics[i_waitRoomMusics] = reader.ReadInt32();
				}
			}
		}
	}
}
