/*
 * Reads the main server list: the inherited name, then an optional array of ServerAddress structs.
 * Unlike class-typed arrays, its slots have no presence flag, so each entry always begins with its
 * type name.
 */
using System;
using System.IO;
using Metadata;
using UnityEngine;

namespace Metadata
{
	/// <summary>
	/// 配置：主服务器列表
	/// </summary>
	[Serializable]
	internal class ServerAddressConfig : Config {
		public ServerAddress[] serverAddresses;

		protected override void _Load(BinaryReader reader) {
			if(reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.serverAddresses = new ServerAddress[reader.ReadInt32()];
				for(int i = 0; i < this.serverAddresses.Length; ++i) {
					this.serverAddresses[i] = (ServerAddress)SerializeObjectFactory.Create(reader.ReadString());
					// Loading through the array element fills the stored struct rather than a
					// copy.
					this.serverAddresses[i].Load(reader);
				}
			}
		}
	}
}
