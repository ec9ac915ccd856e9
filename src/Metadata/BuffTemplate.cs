/*
 * Loads one buff item record from a binary stream and fills both the buff fields declared here and
 * the fields inherited from IvtrItemTemplate. _Load does not delegate to a base loader. It reads
 * everything itself in alphabetical field-name order, so inherited and own fields are interleaved:
 * auto_use, for example, sits between attach_file and boy_icon_name. A field added to either class
 * needs its read inserted at the matching alphabetical spot, or every later value is misread.
 */
using System;
using UnityEngine;
using System.IO;

namespace Metadata
{
	/// <summary>物品表的一项数据，对应item.xls表的一行</summary>
	[System.Serializable]
	public class BuffTemplate : IvtrItemTemplate
	{
		public int buff_type;
		public int inc_times;
		public int inc_ratio;
		public string buff_icon_name;
		public string buff_desc;
		public int auto_use;
		public BuffTemplate()
		{
		}	
		
		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				this.attach_file = reader.ReadString();
			}
			this.auto_use = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				this.boy_icon_name = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				this.boy_model_path = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				this.buff_desc = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				this.buff_icon_name = reader.ReadString();
			}
			this.buff_type = reader.ReadInt32();
			this.can_recharge = reader.ReadInt32();
			this.can_sell = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				this.class_name = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				this.description = reader.ReadString();
			}
			// Enums are stored by member name and restored with Enum.Parse, which throws
			// ArgumentException for a name that ItemType does not define. Renaming an enum member
			// therefore stops existing data from loading.
			this.element_type = ((ItemType)(System.Enum.Parse(typeof(ItemType), reader.ReadString())));
			this.equip_location = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				this.fileName = reader.ReadString();
			}
			this.gender = ((Gender)(System.Enum.Parse(typeof(Gender), reader.ReadString())));
			if (reader.ReadBoolean()) {
				this.girl_icon_name = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				this.girl_model_path = reader.ReadString();
			}
			// id is inherited from a base class, yet it is read in its alphabetical slot between
			// girl_model_path and inc_ratio.
			this.id = reader.ReadInt32();
			this.inc_ratio = reader.ReadInt32();
			this.inc_times = reader.ReadInt32();
			this.is_baby_item = reader.ReadInt32();
			// luxury is a plain boolean value, not a presence flag, and always consumes exactly
			// one byte.
			this.luxury = reader.ReadBoolean();
			if (reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
			this.name_color = reader.ReadInt32();
			this.pilelimit = reader.ReadInt32();
			this.price = reader.ReadInt32();
			this.proc_type = reader.ReadInt32();
			this.scale = reader.ReadSingle();
			this.sell_coin_type = reader.ReadInt32();
			this.sub_category = reader.ReadInt32();
			this.sub_category2 = reader.ReadInt32();
			this.ver = reader.ReadInt32();
		}
	}
}
