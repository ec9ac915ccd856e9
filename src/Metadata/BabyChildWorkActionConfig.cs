/*
 * Holds the idle interval range and the male and female action names for the magic, design and
 * style work types of a child-stage baby. _Load fills them from a binary stream.
 */
using System;
using System.IO;

namespace Metadata
{
	[Serializable]
	internal class BabyChildWorkActionConfig : Config
	{
		/**********************配置变量**********************/
		public float min_idle_interval_time;
		
		public float max_idle_interval_time;
		
		public string male_magic_action;
		
		public string female_magic_action;
		
		public string male_design_action;
		
		public string female_design_action;
		
		public string male_style_action;
		
		public string female_style_action;
		/**********************配置变量**********************/

		
		/// <summary>
		/// 加载数据的方法
		/// </summary>
		/// <param name="reader"></param>
		protected override void _Load(BinaryReader reader)
		{
            // 配置变量 : female_design_action
			if(reader.ReadBoolean())
			{
				// All six action names come first: female before male, each group in design,
				// magic, style order. The two bare floats follow, then the name. Every string sits
				// behind a boolean flag, and an absent one leaves its field unchanged.
				this.female_design_action = reader.ReadString();
			}
            // 配置变量 : female_magic_action
			if(reader.ReadBoolean())
			{
				this.female_magic_action = reader.ReadString();
			}
            // 配置变量 : female_style_action
			if(reader.ReadBoolean())
			{
				this.female_style_action = reader.ReadString();
			}
            // 配置变量 : male_design_action
			if(reader.ReadBoolean())
			{
				this.male_design_action = reader.ReadString();
			}
            // 配置变量 : male_magic_action
			if(reader.ReadBoolean())
			{
				this.male_magic_action = reader.ReadString();
			}
            // 配置变量 : male_style_action
			if(reader.ReadBoolean())
			{
				this.male_style_action = reader.ReadString();
			}
            // 配置变量 : max_idle_interval_time
			this.max_idle_interval_time = reader.ReadSingle();
            // 配置变量 : min_idle_interval_time
			this.min_idle_interval_time = reader.ReadSingle();
            // 配置变量 : name
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
		}
	}
}
