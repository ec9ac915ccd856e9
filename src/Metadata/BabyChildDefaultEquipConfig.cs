/*
 * Holds the default equipment ids for a child-stage baby's face, foot, head, lower and upper
 * slots, one set for boys and one for girls, read from a binary stream by _Load.
 */
using System;
using System.IO;

namespace Metadata
{
	[Serializable]
	internal class BabyChildDefaultEquipConfig : Config
	{
		/**********************配置变量**********************/
		public int id_lower_boy;
		
		public int id_upper_boy;
		
		public int id_face_boy;
		
		public int id_head_boy;
		
		public int id_foot_boy;
		
		public int id_lower_girl;
		
		public int id_upper_girl;
		
		public int id_face_girl;
		
		public int id_head_girl;
		
		public int id_foot_girl;
		/**********************配置变量**********************/

		
		/// <summary>
		/// 加载数据的方法
		/// </summary>
		/// <param name="reader"></param>
		protected override void _Load(BinaryReader reader)
		{
			// The ten ids are bare Int32 values with no presence flags, read in name order from
			// face to upper with boy before girl. They take a fixed 40 bytes before the name's
			// flag.
			this.id_face_boy = reader.ReadInt32();
			this.id_face_girl = reader.ReadInt32();
			this.id_foot_boy = reader.ReadInt32();
			this.id_foot_girl = reader.ReadInt32();
			this.id_head_boy = reader.ReadInt32();
			this.id_head_girl = reader.ReadInt32();
			this.id_lower_boy = reader.ReadInt32();
			this.id_lower_girl = reader.ReadInt32();
			this.id_upper_boy = reader.ReadInt32();
			this.id_upper_girl = reader.ReadInt32();
            // 配置变量 : name
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
		}
	}
}
