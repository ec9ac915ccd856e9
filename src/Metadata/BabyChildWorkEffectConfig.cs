/*
 * Holds a list of attachment names for each work type (magic, design and style) and each gender of
 * a child-stage baby, read from a binary stream by _Load. Every list uses the same layout. The
 * lists are read female first, then male, each in design, magic, style order, with name last.
 * Where one list's data ends is where the next list's flag begins.
 */
using System;
using System.IO;

namespace Metadata
{
	[Serializable]
	internal class BabyChildWorkEffectConfig : Config
	{
		/**********************配置变量**********************/
	    public string[] male_magic_attachments;
		
		public string[] female_magic_attachments;
		
		public string[] male_design_attachments;
		
		public string[] female_design_attachments;
		
		public string[] male_style_attachments;
		
		public string[] female_style_attachments;
		/**********************配置变量**********************/

	    /// <summary>
	    /// 加载数据的方法
	    /// </summary>
	    /// <param name="reader"></param>
	    protected override void _Load(BinaryReader reader)
	    {
	        // 配置变量 : female_design_attachments
	        if (reader.ReadBoolean())
	        {
	            // Layout: one flag for the whole list, an Int32 count, then one flag and optional
	            // string per element. A false outer flag reads no count and leaves the field null.
	            // A count of zero gives an empty array, and a false element flag leaves that slot
	            // null. For example, true, 3, true "a", false, true "b" yields ["a", null, "b"].
	            this.female_design_attachments = new System.String[reader.ReadInt32()];
	            // The loop runs to the array's own length, so the single count decides how many
	            // element flags are consumed. A negative count throws at the allocation above, and
	            // a count larger than the stream holds ends in an end-of-stream exception partway
	            // through the list.
	            for (System.Int32 i = 0; i < this.female_design_attachments.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.female_design_attachments[i] = reader.ReadString();
	                }
	            }
	        }
	        // 配置变量 : female_magic_attachments
	        if (reader.ReadBoolean())
	        {
	            this.female_magic_attachments = new System.String[reader.ReadInt32()];
	            for (System.Int32 i = 0; i < this.female_magic_attachments.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.female_magic_attachments[i] = reader.ReadString();
	                }
	            }
	        }
	        // 配置变量 : female_style_attachments
	        if (reader.ReadBoolean())
	        {
	            this.female_style_attachments = new System.String[reader.ReadInt32()];
	            for (System.Int32 i = 0; i < this.female_style_attachments.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.female_style_attachments[i] = reader.ReadString();
	                }
	            }
	        }
	        // 配置变量 : male_design_attachments
	        if (reader.ReadBoolean())
	        {
	            this.male_design_attachments = new System.String[reader.ReadInt32()];
	            for (System.Int32 i = 0; i < this.male_design_attachments.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.male_design_attachments[i] = reader.ReadString();
	                }
	            }
	        }
	        // 配置变量 : male_magic_attachments
	        if (reader.ReadBoolean())
	        {
	            this.male_magic_attachments = new System.String[reader.ReadInt32()];
	            for (System.Int32 i = 0; i < this.male_magic_attachments.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.male_magic_attachments[i] = reader.ReadString();
	                }
	            }
	        }
	        // 配置变量 : male_style_attachments
	        if (reader.ReadBoolean())
	        {
	            this.male_style_attachments = new System.String[reader.ReadInt32()];
	            for (System.Int32 i = 0; i < this.male_style_attachments.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.male_style_attachments[i] = reader.ReadString();
	                }
	            }
	        }
	        // 配置变量 : name
	        if (reader.ReadBoolean())
	        {
	            this.name = reader.ReadString();
	        }
	    }
	}
}
