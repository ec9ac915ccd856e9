using System;
using System.IO;

namespace Metadata
{
	/// <summary>
	/// Horn item ids as raw Int32 values. name is the only field with a presence flag.
	/// </summary>
	[Serializable]
	internal class HornItemConfig : Config
	{
		/**********************配置变量**********************/
		public int ordinaryBig;
		
		public int big;
		
		public int luxury;
		
		public int clubRecruit;
		/**********************配置变量**********************/

		
		/// <summary>
		/// 加载数据的方法
		/// </summary>
		/// <param name="reader"></param>
		protected override void _Load(BinaryReader reader)
		{
            // 配置变量 : big
			this.big = reader.ReadInt32();
            // 配置变量 : clubRecruit
			this.clubRecruit = reader.ReadInt32();
            // 配置变量 : luxury
			this.luxury = reader.ReadInt32();
            // 配置变量 : name
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
            // 配置变量 : ordinaryBig
			this.ordinaryBig = reader.ReadInt32();
		}
	}
}
