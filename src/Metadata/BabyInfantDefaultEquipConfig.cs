/*
 * Holds the default whole-body and face equipment ids for boys and girls at the infant stage.
 * _Load reads four bare Int32 values, allbody before face and boy before girl, then a flagged
 * name.
 */
using System;
using System.IO;

namespace Metadata
{
    [Serializable]
	internal class BabyInfantDefaultEquipConfig : Config
	{
		/**********************配置变量**********************/
		public int id_allbody_boy;
		
		public int id_face_boy;
		
		public int id_allbody_girl;
		
		public int id_face_girl;
		/**********************配置变量**********************/

		
		/// <summary>
		/// 加载数据的方法
		/// </summary>
		/// <param name="reader"></param>
		protected override void _Load(BinaryReader reader)
		{
			this.id_allbody_boy = reader.ReadInt32();
			this.id_allbody_girl = reader.ReadInt32();
			this.id_face_boy = reader.ReadInt32();
			this.id_face_girl = reader.ReadInt32();
            // 配置变量 : name
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
		}
	}
}
