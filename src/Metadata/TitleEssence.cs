/*
 * Holds one title record and fills it from a BinaryReader in _Load, reading fields in alphabetical
 * order of their names. Optional strings come after a boolean flag, color is an unsigned 32-bit
 * value, and gender and type are stored as enum member names.
 */
using System;
using System.IO;

namespace Metadata
{
	[System.Serializable]
	public class TitleEssence : Template
	{
		/// <summary>
		/// 称号类型
		/// </summary>
		public enum Type{
			/// <summary>
			/// 排行称号
			/// </summary>
			Ranking = 0,
			/// <summary>
			/// 等级称号
			/// </summary>
			Level = 1,
			/// <summary>
			/// 其他称号
			/// </summary>
			Other = 2,
		}

		public TitleEssence.Type type;

		public uint color;

		public string depict_after_get;

		public string depict_before_get;

		public Gender gender;

		public int deadline;

		public string gfx_path;

		public bool is_show_text;
		 
		public int achievement;

		protected override void _Load(BinaryReader reader)
		{
			this.achievement = reader.ReadInt32();
			// color is read as a four-byte unsigned value, not through the Int32 path.
			this.color = reader.ReadUInt32();
			this.deadline = reader.ReadInt32();
			if (reader.ReadBoolean())
			{
				this.depict_after_get = reader.ReadString();
			}
			if (reader.ReadBoolean())
			{
				this.depict_before_get = reader.ReadString();
			}
			this.gender = (Gender)((int)Enum.Parse(typeof(Gender), reader.ReadString()));
			if (reader.ReadBoolean())
			{
				this.gfx_path = reader.ReadString();
			}
			this.id = reader.ReadInt32();
			this.is_show_text = reader.ReadBoolean();
			if (reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
			// type is stored as text and parsed into TitleEssence.Type. A name other than Ranking,
			// Level or Other makes Enum.Parse throw.
			this.type = (TitleEssence.Type)((int)Enum.Parse(typeof(TitleEssence.Type), reader.ReadString()));
		}
	}
}
