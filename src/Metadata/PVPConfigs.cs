/*
 * Loads the inherited name and then an array of PVPConfig entries. Each entry is guarded by a
 * presence flag and created from a type name supplied by the stream before it reads its own
 * fields. A clear flag leaves that slot null.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	[Serializable]
	internal class PVPConfigs : Config
	{
		public PVPConfig[] pvpConfigs;

		public PVPConfigs()
		{}

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
			if (reader.ReadBoolean())
			{
				pvpConfigs = new PVPConfig[reader.ReadInt32()];
				for (int i_pvpConfigs = 0; i_pvpConfigs < pvpConfigs.Length; i_pvpConfigs++)
				{
					if (reader.ReadBoolean())
					{
						pvpConfigs[i_pvpConfigs] = (PVPConfig)SerializeObjectFactory.Create(reader.ReadString());
						pvpConfigs[i_pvpConfigs].Load(reader);
					}
				}
			}
		}
	}
}
