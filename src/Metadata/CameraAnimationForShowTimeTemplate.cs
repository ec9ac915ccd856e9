/*
 * Loads a camera-animation record chosen by game mode and player count, with its clip names and a
 * time. Fields are read in alphabetical name order, so clip_names precedes id.
 */
using System;
using UnityEngine;
using System.IO;

namespace Metadata
{
	/// <summary>
	/// 舞曲开始，结束（除了结算）阶段的摄像机动画，对应的模板
	/// </summary>
	[System.Serializable]
	public class CameraAnimationForShowTimeTemplate : Template
	{
		public GameMode mode;
		public int player_count;
		public string[] clip_names;
		public float time;
		public CameraAnimationForShowTimeTemplate()
		{
		}
		
		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				this.clip_names = new string[reader.ReadInt32()];
				for (int i1 = 0; (i1 < this.clip_names.Length); i1 = (i1 + 1)) {
					if (reader.ReadBoolean()) {
						this.clip_names[i1] = reader.ReadString();
					}
				}
			}
			this.id = reader.ReadInt32();
			// mode is stored as its enum member name. An unknown name makes Enum.Parse throw and
			// aborts the whole load.
			this.mode = ((GameMode)(System.Enum.Parse(typeof(GameMode), reader.ReadString())));
			if (reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
			this.player_count = reader.ReadInt32();
			this.time = reader.ReadSingle();
		}
	}
}
