/*
 * Loads an array of ButtonUI entries and the inherited name. GetSprites returns the strings of the
 * first entry whose type equals the requested message box style, or null when nothing is loaded or
 * nothing matches.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	[Serializable]
	internal class MessageButtonUIConfig : Config
	{
		public ButtonUI[] buttons;

		public MessageButtonUIConfig()
		{}

		public string[] GetSprites(ListItems.PopupMessage.MessageBoxStyle type)
		{
			if(buttons == null) return null;
			foreach(var button in buttons)
			{
				if(button.type == type)
				{
					return button.strings;
				}
			}
			return null;
		}

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean())
			{
				buttons = new ButtonUI[reader.ReadInt32()];
				for (int i_buttons = 0; i_buttons < buttons.Length; i_buttons++)
				{
					// Elements have no presence flag here, so every slot is created and loaded.
					buttons[i_buttons] = (ButtonUI)SerializeObjectFactory.Create(reader.ReadString());
					buttons[i_buttons].Load(reader);
				}
			}
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
		}
	}
}
