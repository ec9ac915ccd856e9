/*
 * Holds prefix strings for the chat channels current, whisper, smallhorn, bighorn, luxuryhorn,
 * broadcast and club, and for the words system, speak, you, to and announcement. _Load fills them
 * from a binary stream. Every field is a string behind a boolean presence flag. The twelve strings
 * plus name are read in alphabetical order of field name, not in declaration order.
 */
using System;
using System.IO;

namespace Metadata
{
	[Serializable]
	internal class ChatPrefixConfig : Config
	{
		/**********************配置变量**********************/
	    public string current;
		
		public string whisper;
		
		public string smallhorn;
		
		public string bighorn;
		
		public string luxuryhorn;
		
		public string broadcast;
		
		public string club;
		
		public string system;
		
		public string speak;
		
		public string you;
		
		public string to;
		
		public string announcement;
		/**********************配置变量**********************/

	    /// <summary>
	    /// 加载数据的方法
	    /// </summary>
	    /// <param name="reader"></param>
	    protected override void _Load(BinaryReader reader)
	    {
	        // 配置变量 : announcement
	        if (reader.ReadBoolean())
	        {
	            // A false flag reads nothing and leaves the field as it was, null on a fresh
	            // object. A true flag is followed by a length-prefixed string, so one misplaced
	            // read shifts every later field.
	            this.announcement = reader.ReadString();
	        }
	        // 配置变量 : bighorn
	        if (reader.ReadBoolean())
	        {
	            this.bighorn = reader.ReadString();
	        }
	        // 配置变量 : broadcast
	        if (reader.ReadBoolean())
	        {
	            this.broadcast = reader.ReadString();
	        }
	        // 配置变量 : club
	        if (reader.ReadBoolean())
	        {
	            this.club = reader.ReadString();
	        }
	        // 配置变量 : current
	        if (reader.ReadBoolean())
	        {
	            this.current = reader.ReadString();
	        }
	        // 配置变量 : luxuryhorn
	        if (reader.ReadBoolean())
	        {
	            this.luxuryhorn = reader.ReadString();
	        }
	        // 配置变量 : name
	        if (reader.ReadBoolean())
	        {
	            // name is inherited from the base class but is read in its sorted place among this
	            // class's fields, between luxuryhorn and smallhorn.
	            this.name = reader.ReadString();
	        }
	        // 配置变量 : smallhorn
	        if (reader.ReadBoolean())
	        {
	            this.smallhorn = reader.ReadString();
	        }
	        // 配置变量 : speak
	        if (reader.ReadBoolean())
	        {
	            this.speak = reader.ReadString();
	        }
	        // 配置变量 : system
	        if (reader.ReadBoolean())
	        {
	            this.system = reader.ReadString();
	        }
	        // 配置变量 : to
	        if (reader.ReadBoolean())
	        {
	            this.to = reader.ReadString();
	        }
	        // 配置变量 : whisper
	        if (reader.ReadBoolean())
	        {
	            this.whisper = reader.ReadString();
	        }
	        // 配置变量 : you
	        if (reader.ReadBoolean())
	        {
	            this.you = reader.ReadString();
	        }
	    }
	}
}
