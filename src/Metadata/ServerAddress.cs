/*
 * Describes one main server and its sub-servers as value types read from a binary stream.
 * ServerAddress reads host, port and display name, then an optional array of SubServer elements.
 * Each element is created by type name through SerializeObjectFactory, unboxed, and then loads its
 * own name and serverid.
 */
using System;
using System.IO;
using Metadata;
using UnityEngine;

namespace Metadata
{
	/// <summary>
	/// 代表服务器地址
	/// </summary>
	[Serializable]
	public struct ServerAddress : ISerializableMetadataLoadable {
		[Serializable]
		public struct SubServer : ISerializableMetadataLoadable{
			public string name;		// 子服显示的名称
			public int serverid;		// 服务器编号

			public void Load(BinaryReader reader) {
				if(reader.ReadBoolean()) {
					this.name = reader.ReadString();
				}
				
				// serverid is a bare Int32 read after the optional name.
				this.serverid = reader.ReadInt32();
			}
		}
		
		public string hostName;	// 服务器地址，如果是域名的话会自动解析
		public int port;				// 服务器端口
		public string serverName;	// 主服显示的名称
		public SubServer[] subServers;	// 子服列表

		public void Load(BinaryReader reader) {
			if(reader.ReadBoolean()) {
				this.hostName = reader.ReadString();
			}
			
			this.port = reader.ReadInt32();
			if(reader.ReadBoolean()) {
				this.serverName = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.subServers = new SubServer[reader.ReadInt32()];
				for(int i = 0; i < this.subServers.Length; ++i) {
					// Struct slots have no presence flag, so every entry starts directly with its
					// type name.
					this.subServers[i] = (SubServer)SerializeObjectFactory.Create(reader.ReadString());
					// Load is called on the array element itself, so it fills the stored struct in
					// place. Copying the element to a local first would load into the copy and
					// leave the array entry empty.
					this.subServers[i].Load(reader);
				}
			}
		}
	}
}
