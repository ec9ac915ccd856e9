/*
 * Holds per-gender lists of scene names for the magic, design and style work types of a
 * child-stage baby, read from a binary stream by _Load. The six lists are read female first, each
 * gender in design, magic, style order, with name last. Each list takes a variable number of
 * bytes, so its reads must finish before the next list's flag is read.
 */
using System;
using System.IO;

namespace Metadata
{
	[Serializable]
	internal class BabyChildWorkSceneConfig : Config
	{
		/**********************配置变量**********************/
		public string[] male_magic_scenes;
		
		public string[] female_magic_scenes;
		
		public string[] male_design_scenes;
		
		public string[] female_design_scenes;
		
		public string[] male_style_scenes;
		
		public string[] female_style_scenes;
		/**********************配置变量**********************/

		
		/// <summary>
		/// 加载数据的方法
		/// </summary>
		/// <param name="reader"></param>
		protected override void _Load(BinaryReader reader)
		{
            // 配置变量 : female_design_scenes
			if(reader.ReadBoolean())
			{
				// Each list is an outer flag, an Int32 count, and a flag plus string per element.
				// For example, true, 2, false, true "x" gives [null, "x"]. A false outer flag
				// leaves the field null without reading a count.
				this.female_design_scenes = new System.String[reader.ReadInt32()];
				// A negative count throws when the array is created, and a count beyond the data
				// present ends in an end-of-stream exception.
				for (System.Int32 i = 0; i < this.female_design_scenes.Length; i++)
				{
					if(reader.ReadBoolean())
					{
						this.female_design_scenes[i] = reader.ReadString();
					}
				}
			}
            // 配置变量 : female_magic_scenes
			if(reader.ReadBoolean())
			{
				this.female_magic_scenes = new System.String[reader.ReadInt32()];
				for (System.Int32 i = 0; i < this.female_magic_scenes.Length; i++)
				{
					if(reader.ReadBoolean())
					{
						this.female_magic_scenes[i] = reader.ReadString();
					}
				}
			}
            // 配置变量 : female_style_scenes
			if(reader.ReadBoolean())
			{
				this.female_style_scenes = new System.String[reader.ReadInt32()];
				for (System.Int32 i = 0; i < this.female_style_scenes.Length; i++)
				{
					if(reader.ReadBoolean())
					{
						this.female_style_scenes[i] = reader.ReadString();
					}
				}
			}
            // 配置变量 : male_design_scenes
			if(reader.ReadBoolean())
			{
				this.male_design_scenes = new System.String[reader.ReadInt32()];
				for (System.Int32 i = 0; i < this.male_design_scenes.Length; i++)
				{
					if(reader.ReadBoolean())
					{
						this.male_design_scenes[i] = reader.ReadString();
					}
				}
			}
            // 配置变量 : male_magic_scenes
			if(reader.ReadBoolean())
			{
				this.male_magic_scenes = new System.String[reader.ReadInt32()];
				for (System.Int32 i = 0; i < this.male_magic_scenes.Length; i++)
				{
					if(reader.ReadBoolean())
					{
						this.male_magic_scenes[i] = reader.ReadString();
					}
				}
			}
            // 配置变量 : male_style_scenes
			if(reader.ReadBoolean())
			{
				this.male_style_scenes = new System.String[reader.ReadInt32()];
				for (System.Int32 i = 0; i < this.male_style_scenes.Length; i++)
				{
					if(reader.ReadBoolean())
					{
						this.male_style_scenes[i] = reader.ReadString();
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
