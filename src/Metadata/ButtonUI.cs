/*
 * Reads one popup button set from a binary stream: an optional string array, then the style enum
 * stored by its member name.
 */
using System;
using System.IO;
using UnityEngine;

namespace Metadata
{
	/// <summary>
	/// 结构:弹出提示框不同类型的按钮配制
	/// </summary>
	[Serializable]
	internal struct ButtonUI : ISerializableMetadataLoadable
	{
		public ListItems.PopupMessage.MessageBoxStyle type;	//提示框类型
		public string[] strings;	//对应类型显示的按钮

		public void Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				this.strings = new string[reader.ReadInt32()];
				for (int i=0; i<this.strings.Length; ++i) {
					if (reader.ReadBoolean()) {
						this.strings[i] = reader.ReadString();
					}
				}
			}
			
			// Enum.Parse throws ArgumentException if the stored name is not a MessageBoxStyle
			// member. Renaming a member therefore breaks existing data, while reordering members
			// does not.
			this.type = (ListItems.PopupMessage.MessageBoxStyle)Enum.Parse(typeof(ListItems.PopupMessage.MessageBoxStyle), reader.ReadString());
		}
	}
}
