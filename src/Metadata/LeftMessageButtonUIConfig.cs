/*
 * Maps each LeftMessageType to sprite and display-name lists loaded from a binary stream.
 * GetSprites and GetNames scan the loaded array for an entry of the requested type. Both return
 * null when the array is absent or has no match.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	[Serializable]
	public struct LeftMessageUI : ISerializableMetadataLoadable
	{
		public LeftMessageType type;
		public string[] sprites;
		public string[] names;

		public void Load(BinaryReader reader)
		{
			if (reader.ReadBoolean())
			{
				names = new string[reader.ReadInt32()];
				for (int i_names = 0; i_names < names.Length; i_names++)
				{
					if (reader.ReadBoolean()) { names[i_names] = reader.ReadString(); }
				}
			}
			if (reader.ReadBoolean())
			{
				sprites = new string[reader.ReadInt32()];
				for (int i_sprites = 0; i_sprites < sprites.Length; i_sprites++)
				{
					if (reader.ReadBoolean()) { sprites[i_sprites] = reader.ReadString(); }
				}
			}
			// The enum arrives as its member name, and a name not defined in LeftMessageType makes
			// Enum.Parse throw ArgumentException.
			type = (LeftMessageType)System.Enum.Parse(typeof(LeftMessageType), reader.ReadString());
		}
	}

	[Serializable]
	public class LeftMessageButtonUIConfig : Config
	{
		public LeftMessageUI[] uis;

		public LeftMessageButtonUIConfig()
		{}

		public string[] GetSprites(LeftMessageType type)
		{
			if(uis == null) return null;
			foreach(var ui in uis)
			{
				if(ui.type == type)
				{
					return ui.sprites;
				}
			}
			return null;
		}

		public string[] GetNames(LeftMessageType type)
		{
			if(uis == null) return null;
			foreach(var ui in uis)
			{
				if(ui.type == type)
				{
					return ui.names;
				}
			}
			return null;
		}

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
			if (reader.ReadBoolean())
			{
				uis = new LeftMessageUI[reader.ReadInt32()];
				for (int i_uis = 0; i_uis < uis.Length; i_uis++)
				{
					uis[i_uis] = (LeftMessageUI)SerializeObjectFactory.Create(reader.ReadString());
					// Unlike the class arrays elsewhere, these elements have no presence flag.
					// Load runs on the array slot itself, so the struct's fields land in the
					// array; loading a local copy instead would leave the slot unfilled.
					uis[i_uis].Load(reader);
				}
			}
		}
	}
}
