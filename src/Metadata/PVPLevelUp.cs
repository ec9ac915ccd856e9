/*
 * Loads the inherited name and then an optional array of integers, written as a count followed by
 * that many Int32 values with no per-element flags.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	[Serializable]
	internal class PVPLevelUp : Config
	{
		public int[] pkLevelUp;
		public PVPLevelUp()
		{}

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
			if (reader.ReadBoolean())
			{
				pkLevelUp = new int[reader.ReadInt32()];
				for (int i_pkLevelUp = 0; i_pkLevelUp < pkLevelUp.Length; i_pkLevelUp++)
				{
					pkLevelUp[i_pkLevelUp] = reader.ReadInt32();
				}
			}
		}
	}
}
