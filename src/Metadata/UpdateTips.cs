/*
 * Reads the update screen's error and prompt texts from a binary stream: eight strings, each
 * behind a presence flag. They are read in alphabetical order of field names, with the inherited
 * name sixth.
 */
using System;
using System.IO;
using UnityEngine;
using Metadata;

namespace Metadata
{
	[Serializable]
	internal class UpdateTips : Config {
		public string error_no_network;		// 提示玩家网络异常
		public string error_network;		// 释放网络无法通过,打开网络设置界面
		public string error_datapath;		// 存储空间
		public string error_check_update;		// 更新异常
		public string error_downloadapk;		// 下载失败
		public string tips_update_3g;		// 3g网络下更新提示
		public string tips_update_wifi;		// WIFI网络下更新提示

		protected override void _Load(BinaryReader reader) {
			// A false flag leaves the field null rather than empty, and each string is independent
			// of the others.
			if(reader.ReadBoolean()) {
				this.error_check_update = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.error_datapath = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.error_downloadapk = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.error_network = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.error_no_network = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.tips_update_3g = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.tips_update_wifi = reader.ReadString();
			}
		}
	}
}
