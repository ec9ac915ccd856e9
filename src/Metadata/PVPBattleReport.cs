/*
 * Loads a list of battle report strings followed by the inherited name. The list and each of its
 * elements have separate presence flags, so the array may be null or may hold null entries.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	[Serializable]
	internal class PVPBattleReport : Config
	{
		public string[] battleReports;
		public PVPBattleReport()
		{}

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean())
			{
				battleReports = new string[reader.ReadInt32()];
				for (int i_battleReports = 0; i_battleReports < battleReports.Length; i_battleReports++)
				{
					if (reader.ReadBoolean()) { battleReports[i_battleReports] = reader.ReadString(); }
				}
			}
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
		}
	}
}
