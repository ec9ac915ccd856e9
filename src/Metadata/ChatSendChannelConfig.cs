/*
 * Holds one string each for the current, whisper, smallhorn, bighorn, luxuryhorn and club send
 * channels. _Load reads each from a binary stream behind a presence flag.
 */
using System;
using System.IO;

namespace Metadata
{
	[Serializable]
	internal class ChatSendChannelConfig : Config
	{
		/**********************配置变量**********************/
	    public string current;
		
		public string whisper;
		
		public string smallhorn;
		
		public string bighorn;
		
		public string luxuryhorn;
		
		public string club;
		/**********************配置变量**********************/

	    /// <summary>
	    /// 加载数据的方法
	    /// </summary>
	    /// <param name="reader"></param>
	    protected override void _Load(BinaryReader reader)
	    {
	        // 配置变量 : bighorn
	        if (reader.ReadBoolean())
	        {
	            // The reads follow the field names alphabetically, bighorn first and whisper last,
	            // with the inherited name between luxuryhorn and smallhorn. Each flag is a single
	            // byte, and a false one leaves its field unchanged.
	            this.bighorn = reader.ReadString();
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
	            this.name = reader.ReadString();
	        }
	        // 配置变量 : smallhorn
	        if (reader.ReadBoolean())
	        {
	            this.smallhorn = reader.ReadString();
	        }
	        // 配置变量 : whisper
	        if (reader.ReadBoolean())
	        {
	            this.whisper = reader.ReadString();
	        }
	    }
	}
}
