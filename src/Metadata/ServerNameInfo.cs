/*
 * One server's id and display name. serverId is a bare Int32, and serverName follows a presence
 * flag and stays null when absent.
 */
using System;
using System.IO;
using UnityEngine;

namespace Metadata
{
	/// <summary>
	/// 服务器名字
	/// </summary>
	[Serializable]
	public struct ServerNameInfo : ISerializableMetadataLoadable {
		public int serverId;	// 服务器ID
		public string serverName;	// 服务器名称

		public void Load(BinaryReader reader) {
			this.serverId = reader.ReadInt32();
			if(reader.ReadBoolean()) {
				this.serverName = reader.ReadString();
			}
		}
	}
}
