/*
 * Reads the login screen's hint texts from a binary stream, with a presence flag before each
 * string and before the string array. The reads run alphabetically by field name, ignoring case,
 * rather than in declaration order. That order is the stored format, so inserting, removing or
 * moving one read shifts every later field.
 */
using System;
using System.IO;
using UnityEngine;
using Metadata;

namespace Metadata
{
	[Serializable]
	internal class LoginString : Config {
		public string[] greenGamesHint;		// 防沉迷提示信息
		public string closeSessionHint;		// 断线提示
		public string platformWaitingLogin;		// 平台遮罩提示
		public string noUsernameHint;		// 空用户名登陆提示
		public string gameWaitingLogin;		// 游戏连接遮罩提示
		public string noNetworkHint;		// 网络异常
		public string notUpdateHint;
		
		public LoginString() {
		}
		
		protected override void _Load(BinaryReader reader) {
			if(reader.ReadBoolean()) {
				this.closeSessionHint = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.gameWaitingLogin = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				// A count of zero gives an empty array. Only a false flag leaves greenGamesHint
				// null.
				this.greenGamesHint = new string[reader.ReadInt32()];
				for(int i = 0; i < this.greenGamesHint.Length; ++i) {
					if(reader.ReadBoolean()) {
						this.greenGamesHint[i] = reader.ReadString();
					}
				}
			}
			
			if(reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.noNetworkHint = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.notUpdateHint = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.noUsernameHint = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.platformWaitingLogin = reader.ReadString();
			}
		}
	}
}
