/*
 * Holds the list of chat emotion names. _Load reads it as a flag, an Int32 count and a flag plus
 * string per element, then a flagged name.
 */
using System;
using System.IO;

namespace Metadata
{
	[Serializable]
	internal class ChatEmotionConig : Config
	{
		/**********************配置变量**********************/
		public string[] emotionNames;
		/**********************配置变量**********************/


	    /// <summary>
	    /// 加载数据的方法
	    /// </summary>
	    /// <param name="reader"></param>
	    protected override void _Load(BinaryReader reader)
	    {
	        // 配置变量 : emotionNames
	        if (reader.ReadBoolean())
	        {
	            // With true, 2, true "a", true "b" the array is ["a", "b"]. A false element flag
	            // leaves that slot null.
	            this.emotionNames = new System.String[reader.ReadInt32()];
	            for (System.Int32 i = 0; i < this.emotionNames.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.emotionNames[i] = reader.ReadString();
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
