/*
 * Loads an array of love events, each with numeric settings and optional title and description
 * texts, followed by the inherited name. Entries are created from a type name supplied by the
 * stream and then load themselves. PersonalInfoString embeds one of these configs and reads it the
 * same way.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	[Serializable]
	public class LoveEventConfig : Config
	{
		[Serializable]
		public class LoveEvent : SerializableMetadata
		{
			public int id;
			public int max_count;
			public int love_value;
			public int show_index;
			public string title;
			public string description;

			public LoveEvent()
			{}

			protected override void _Load(BinaryReader reader)
			{
				if (reader.ReadBoolean()) { description = reader.ReadString(); }
				id = reader.ReadInt32();
				love_value = reader.ReadInt32();
				max_count = reader.ReadInt32();
				show_index = reader.ReadInt32();
				if (reader.ReadBoolean()) { title = reader.ReadString(); }
			}
		}

		public LoveEvent[] events;

		public LoveEventConfig()
		{}

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean())
			{
				events = new LoveEvent[reader.ReadInt32()];
				for (int i_events = 0; i_events < events.Length; i_events++)
				{
					// A clear flag leaves this slot null without reading anything for that
					// element.
					if (reader.ReadBoolean())
					{
						events[i_events] = (LoveEvent)SerializeObjectFactory.Create(reader.ReadString());
						events[i_events].Load(reader);
					}
				}
			}
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
		}
	}
}
