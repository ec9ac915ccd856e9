/*
 * Holds the preset quick input strings for chat, read after the flagged name as a flag, an Int32
 * count and a flag plus string per entry.
 */
using System;
using System.IO;

namespace Metadata
{
	[Serializable]
	internal class ChatQuickInputConig : Config
	{
		/**********************配置变量**********************/
		public string[] quickInputString;
		/**********************配置变量**********************/

		
		/// <summary>
		/// 加载数据的方法
		/// </summary>
		/// <param name="reader"></param>
		protected override void _Load(BinaryReader reader)
		{
            // 配置变量 : name
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
            // 配置变量 : quickInputString
			if(reader.ReadBoolean())
			{
				// An entry whose flag is false stays null in the array, and a false outer flag
				// leaves the array null.
				this.quickInputString = new System.String[reader.ReadInt32()];
				for (System.Int32 i = 0; i < this.quickInputString.Length; i++)
				{
					if(reader.ReadBoolean())
					{
						this.quickInputString[i] = reader.ReadString();
					}
				}
			}
		}
	}
}
