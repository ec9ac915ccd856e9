/*
 * Holds a list of system message entries. Each entry is created by SerializeObjectFactory from a
 * string read from the stream, and its Load is then given the same reader. Per entry the stream
 * holds a flag, that string, then the entry's own fields. A false flag leaves the slot null and
 * moves straight to the next entry's flag.
 */
using System;
using System.IO;

namespace Metadata
{
	[Serializable]
	public class SystemMsgConfig : Config
	{
		/**********************配置变量**********************/
		public SystemMsgConfig.SystemMsgItem[] items;
		/**********************配置变量**********************/

		
		/// <summary>
		/// 加载数据的方法
		/// </summary>
		/// <param name="reader"></param>
		protected override void _Load(BinaryReader reader)
		{
            // 配置变量 : items
			if(reader.ReadBoolean())
			{
				this.items = new SystemMsgConfig.SystemMsgItem[reader.ReadInt32()];
				for (System.Int32 i = 0; i < this.items.Length; i++)
				{
					if(reader.ReadBoolean())
					{
						// The cast throws if the created object is not a SystemMsgItem.
						this.items[i] = (SystemMsgConfig.SystemMsgItem)SerializeObjectFactory.Create(reader.ReadString());
						this.items[i].Load(reader);
					}
				}
			}
            // 配置变量 : name
			if(reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
		}

		/// <summary>
		/// Each item reads maxCount and type as bare Int32 values and needTopNotify as a bare
		/// boolean. Only text is behind a presence flag, and the four are read in alphabetical name
		/// order.
		/// </summary>
		[Serializable]
		public class SystemMsgItem : SerializableMetadata
		{
			public string text;
			
			public int type;
			
			public bool needTopNotify;
			
			public int maxCount;

			
			/// <summary>
			/// 加载数据的方法
			/// </summary>
			/// <param name="reader"></param>
			protected override void _Load(BinaryReader reader)
			{
                // 配置变量 : maxCount
				this.maxCount = reader.ReadInt32();
                // 配置变量 : needTopNotify
				this.needTopNotify = reader.ReadBoolean();
                // 配置变量 : text
				if(reader.ReadBoolean())
				{
					this.text = reader.ReadString();
				}
                // 配置变量 : type
				this.type = reader.ReadInt32();
			}
		}
	}
}
