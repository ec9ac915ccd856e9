/*
 * Holds an infant-stage baby's mood settings, read by _Load from a binary stream: integer times
 * for keeping the happy mood and for triggering angry and sad moods, lists of mood change hints
 * and sprite mood names, and a speak color. The two lists have name read between them and the two
 * trigger times after them, so each list must be read to its end before the next field.
 */
using System;
using System.IO;

namespace Metadata
{
	[Serializable]
	internal class BabyInfantMoodConfig : Config
	{
		/**********************配置变量**********************/
	    public int happy_mood_continued_time;
		
		public int trigger_angry_mood_need_time;
		
		public int trigger_sad_mood_need_time;
		
		public string[] mood_change_hints;
		
		public string[] sprite_mood_names;
		/// <summary>
		/// 宝宝的聊天气泡头像颜色
		/// </summary>
		public string baby_speak_color;
		/**********************配置变量**********************/


	    /// <summary>
	    /// 加载数据的方法
	    /// </summary>
	    /// <param name="reader"></param>
	    protected override void _Load(BinaryReader reader)
	    {
	        // 配置变量 : baby_speak_color
	        if (reader.ReadBoolean())
	        {
	            this.baby_speak_color = reader.ReadString();
	        }
	        // 配置变量 : happy_mood_continued_time
	        this.happy_mood_continued_time = reader.ReadInt32();
	        // 配置变量 : mood_change_hints
	        if (reader.ReadBoolean())
	        {
	            // A list is a flag, an Int32 count, and one flag plus string per element. A false
	            // outer flag leaves the field null, a count of 0 gives an empty array, and a
	            // negative count throws at allocation.
	            this.mood_change_hints = new System.String[reader.ReadInt32()];
	            for (System.Int32 i = 0; i < this.mood_change_hints.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.mood_change_hints[i] = reader.ReadString();
	                }
	            }
	        }
	        // 配置变量 : name
	        if (reader.ReadBoolean())
	        {
	            this.name = reader.ReadString();
	        }
	        // 配置变量 : sprite_mood_names
	        if (reader.ReadBoolean())
	        {
	            this.sprite_mood_names = new System.String[reader.ReadInt32()];
	            for (System.Int32 i = 0; i < this.sprite_mood_names.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.sprite_mood_names[i] = reader.ReadString();
	                }
	            }
	        }
	        // 配置变量 : trigger_angry_mood_need_time
	        this.trigger_angry_mood_need_time = reader.ReadInt32();
	        // 配置变量 : trigger_sad_mood_need_time
	        this.trigger_sad_mood_need_time = reader.ReadInt32();
	    }
	}
}
