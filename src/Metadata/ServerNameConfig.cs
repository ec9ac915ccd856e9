/*
 * Reads server display names: the inherited name, then an optional array of ServerNameInfo
 * structs. Each entry is given by a type name for SerializeObjectFactory and loaded in place
 * through the array element.
 */
using System;
using System.IO;
using Metadata;
using UnityEngine;

namespace Metadata
{
	/// <summary>
	/// 服务器名字配置
	/// </summary>
	[Serializable]
	internal class ServerNameConfig : Config {
		public ServerNameInfo[] serverNames;

		protected override void _Load(BinaryReader reader) {
			if(reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.serverNames = new ServerNameInfo[reader.ReadInt32()];
				for(int i = 0; i < this.serverNames.Length; ++i) {
					this.serverNames[i] = (ServerNameInfo)SerializeObjectFactory.Create(reader.ReadString());
					this.serverNames[i].Load(reader);
				}
			}
		}
	}
}
