/*
 * Holds a child-stage baby's speech settings, read by _Load from a binary stream: an interval
 * range, a speak color string, and the father and mother strings.
 */
using System;
using System.IO;

namespace Metadata
{
	[Serializable]
	internal class BabyChildLanguageConfig : Config
	{
		/**********************配置变量**********************/
		public float min_interval_time;
		
		public float max_interval_time;
		
		public string baby_speak_color;
		
		public string father;
		
		public string mother;
		/**********************配置变量**********************/

		
		/// <summary>
		/// 加载数据的方法
		/// </summary>
		/// <param name="reader"></param>
		protected override void _Load(BinaryReader reader)
		{
            // 配置变量 : baby_speak_color
			if(reader.ReadBoolean())
			{
				this.baby_speak_color = reader.ReadString();
			}
            // 配置变量 : father
			if(reader.ReadBoolean())
			{
				this.father = reader.ReadString();
			}
            // 配置变量 : max_interval_time
			this.max_interval_time = reader.ReadSingle();
            // 配置变量 : min_interval_time
			this.min_interval_time = reader.ReadSingle();
            // 配置变量 : mother
			if(reader.ReadBoolean())
			{
				// mother is read after the two bare interval floats, so it starts eight bytes past
				// the end of father's data. Dropping either float read would shift mother and
				// name.
				this.mother = reader.ReadString();
			}
            // 配置变量 : name
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
		}
	}
}
