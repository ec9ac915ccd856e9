using System;
using System.IO;

namespace Metadata
{
	/// <summary>
	/// System notification color, read as a raw UInt32 before the optional name.
	/// </summary>
	[Serializable]
	internal class SysNotifitionConfig : Config
	{
		/**********************配置变量**********************/
	    public uint color;
		/**********************配置变量**********************/

		
		/// <summary>
		/// 加载数据的方法
		/// </summary>
		/// <param name="reader"></param>
		protected override void _Load(BinaryReader reader)
		{
            // 配置变量 : color
			this.color = reader.ReadUInt32();
            // 配置变量 : name
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
		}
	}
}
