/*
 * Loads an array of city pairs and the inherited name from a binary stream. Each CityData element
 * carries its own presence flag and a type name, which SerializeObjectFactory.Create turns into an
 * instance. That instance's Load then reads the element's two optional strings.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	[Serializable]
	public class CityConfig : Config
	{
		[Serializable]
		public class CityData : SerializableMetadata
		{
			public string city1;
			public string city2;

			public CityData()
			{}

			protected override void _Load(BinaryReader reader)
			{
				if (reader.ReadBoolean()) { city1 = reader.ReadString(); }
				if (reader.ReadBoolean()) { city2 = reader.ReadString(); }
			}
		}

		public CityData[] cityDatas;

		public CityConfig()
		{}

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean())
			{
				cityDatas = new CityData[reader.ReadInt32()];
				for (int i_cityDatas = 0; i_cityDatas < cityDatas.Length; i_cityDatas++)
				{
					// A clear flag leaves this slot null and reads nothing for it, so the loaded
					// array can contain null entries.
					if (reader.ReadBoolean())
					{
						cityDatas[i_cityDatas] = (CityData)SerializeObjectFactory.Create(reader.ReadString());
						cityDatas[i_cityDatas].Load(reader);
					}
				}
			}
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
		}
	}
}
