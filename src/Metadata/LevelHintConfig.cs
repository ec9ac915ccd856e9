/*
 * Loads an array of level-to-hint entries and the inherited name from a binary stream. Each entry
 * has its own presence flag and a type name that SerializeObjectFactory.Create turns into a
 * LevelHint. That LevelHint's Load reads the optional hint text before the always-present level
 * number.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	[Serializable]
	public class LevelHintConfig : Config
	{
		[Serializable]
		public class LevelHint : SerializableMetadata
		{
			public int level;
			public string hint;

			public LevelHint()
			{}

			protected override void _Load(BinaryReader reader)
			{
				if (reader.ReadBoolean()) { hint = reader.ReadString(); }
				level = reader.ReadInt32();
			}
		}

		public LevelHint[] hints;

		public LevelHintConfig()
		{}

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean())
			{
				hints = new LevelHint[reader.ReadInt32()];
				for (int i_hints = 0; i_hints < hints.Length; i_hints++)
				{
					if (reader.ReadBoolean())
					{
						hints[i_hints] = (LevelHint)SerializeObjectFactory.Create(reader.ReadString());
						hints[i_hints].Load(reader);
					}
				}
			}
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
		}
	}
}
