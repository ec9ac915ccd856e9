/*
 * Reads a float rate and then an int start, both without presence flags, for eight bytes per
 * entry.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	[Serializable]
	internal struct RateInfo : ISerializableMetadataLoadable
	{
		public int start;

		public float rate;

		public void Load(BinaryReader reader)
		{
			rate = reader.ReadSingle();
			start = reader.ReadInt32();
		}
	}
}
