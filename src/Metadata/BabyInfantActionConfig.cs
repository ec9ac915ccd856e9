/*
 * Holds the idle interval range and the shy, eat, stand and walk action names for an infant-stage
 * baby, read from a binary stream by _Load in alphabetical order of field name.
 */
using System;
using System.IO;

namespace Metadata
{
	[Serializable]
	internal class BabyInfantActionConfig : Config
	{
		/**********************配置变量**********************/
		public float min_idle_interval_time;
		
		/// <summary>
		/// Read as a bare four-byte float right after male_shy_action, with min_idle_interval_time
		/// after it. Neither float has a presence flag, and nothing here checks that the minimum is
		/// not above the maximum.
		/// </summary>
		public float max_idle_interval_time;
		
		public string male_shy_action;
		
		public string female_shy_action;
		
		public string male_eat_action;
		
		public string female_eat_action;
		
		public string stand_action;
		
		public string walk_action;
		/**********************配置变量**********************/

		
		/// <summary>
		/// 加载数据的方法
		/// </summary>
		/// <param name="reader"></param>
		protected override void _Load(BinaryReader reader)
		{
            // 配置变量 : female_eat_action
			if(reader.ReadBoolean())
			{
				// The female eat and shy names are read before the male ones, each behind a
				// boolean flag. A false flag reads nothing and leaves the field at its prior
				// value, null on a new object.
				this.female_eat_action = reader.ReadString();
			}
            // 配置变量 : female_shy_action
			if(reader.ReadBoolean())
			{
				this.female_shy_action = reader.ReadString();
			}
            // 配置变量 : male_eat_action
			if(reader.ReadBoolean())
			{
				this.male_eat_action = reader.ReadString();
			}
            // 配置变量 : male_shy_action
			if(reader.ReadBoolean())
			{
				this.male_shy_action = reader.ReadString();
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
            // 配置变量 : stand_action
			if(reader.ReadBoolean())
			{
				this.stand_action = reader.ReadString();
			}
            // 配置变量 : walk_action
			if(reader.ReadBoolean())
			{
				this.walk_action = reader.ReadString();
			}
		}
	}
}
