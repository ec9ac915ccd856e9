/*
 * Reads loading-screen tips: a bare Int32 interval, the inherited name, then an optional array of
 * individually optional strings.
 */
using System;
using System.IO;
using UnityEngine;
using Metadata;

namespace Metadata
{
	/// <summary>
	/// 配置:更新UI数值元数据
	/// </summary>
	[Serializable]
	internal class LoadingTips : Config {
		public int interval;		//数值刷新时间间隔
		public string[] tips;		//tips内容

		protected override void _Load(BinaryReader reader) {
			// The interval has no presence flag, so its four bytes always open the record.
			this.interval = reader.ReadInt32();
			if(reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
			
			if(reader.ReadBoolean()) {
				this.tips = new string[reader.ReadInt32()];
				for(int i = 0; i < this.tips.Length; ++i) {
					if(reader.ReadBoolean()) {
						this.tips[i] = reader.ReadString();
					}
				}
			}
		}
	}
}
