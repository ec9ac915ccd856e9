/*
 * Holds an infant-stage baby's expression settings: a blend time, an interval range and mood
 * expression names. _Load reads the three floats first, then the list and the name.
 */
using System;
using System.IO;

namespace Metadata
{
	[Serializable]
	internal class BabyInfantExpressionConfig : Config
	{
		/**********************配置变量**********************/
		public float min_interval_time;
		
		public float max_interval_time;

        public string[] moodExpressions;
		
		public float blend_time;
		/**********************配置变量**********************/

		
		/// <summary>
		/// 加载数据的方法
		/// </summary>
		/// <param name="reader"></param>
		protected override void _Load(BinaryReader reader)
		{
            // 配置变量 : blend_time
			this.blend_time = reader.ReadSingle();
            // 配置变量 : max_interval_time
			this.max_interval_time = reader.ReadSingle();
            // 配置变量 : min_interval_time
			this.min_interval_time = reader.ReadSingle();
            // 配置变量 : moodExpressions
			if(reader.ReadBoolean())
			{
				// The list is read as a flag, an Int32 count, then a flag and optional string per
				// element. For example, true, 2, false, true "b" gives [null, "b"]. A false outer
				// flag leaves the array null, and a negative count throws here.
				this.moodExpressions = new System.String[reader.ReadInt32()];
				for (System.Int32 i = 0; i < this.moodExpressions.Length; i++)
				{
					if(reader.ReadBoolean())
					{
						this.moodExpressions[i] = reader.ReadString();
					}
				}
			}
            // 配置变量 : name
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
		}
	}
}
