/*
 * Reads the rank screen's texts: the inherited name, then two optional string arrays.
 * text_RankTitle comes before text_TableName, matching alphabetical rather than declaration order.
 */
using System;
using System.IO;
using UnityEngine;
using Metadata;

namespace Metadata
{
	/// <summary>
	/// 排名列表
	/// </summary>
	[Serializable]
	internal class RankString : Config {
		public string[] text_TableName;		// 各个不同榜的正常显示名称
		public string[] text_RankTitle;		// 榜单

		protected override void _Load(BinaryReader reader) {
			if(reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				// Each element has its own flag, so a missing entry is a null slot, not a shorter
				// array.
				this.text_RankTitle = new string[reader.ReadInt32()];
				for(int i = 0; i < this.text_RankTitle.Length; ++i) {
					if(reader.ReadBoolean()) {
						this.text_RankTitle[i] = reader.ReadString();
					}
				}
			}
			
			if(reader.ReadBoolean()) {
				this.text_TableName = new string[reader.ReadInt32()];
				for(int i = 0; i < this.text_TableName.Length; ++i) {
					if(reader.ReadBoolean()) {
						this.text_TableName[i] = reader.ReadString();
					}
				}
			}
		}
	}
}
