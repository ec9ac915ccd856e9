/*
 * Loads a camera-animation record keyed by game mode, holding clip-name lists and times for the
 * dance start and the dance end. Fields are read in alphabetical name order, so the end clips and
 * end time come before the start ones.
 */
using System;
using UnityEngine;
using System.IO;

namespace Metadata
{
	/// <summary>
	/// 选角，选服做的摄像机动作对应的模板
	/// </summary>
	[System.Serializable]
	public class CameraAnimationForSceneTemplate : Template
	{
		public GameMode game_mode;
		public string[] dance_start_clip_names;
		public float dance_start_time;
		public string[] dance_end_clip_names;
		public float dance_end_time;
		public CameraAnimationForSceneTemplate()
		{
		}	
		
		protected override void _Load(BinaryReader reader)
		{
			// A string array is stored as a presence flag, an Int32 length, then a flag before
			// each string. A false element flag leaves that slot null, so length 3 with flags
			// true, false, true gives [s0, null, s2]. A negative length makes the array allocation
			// throw OverflowException.
			if (reader.ReadBoolean()) {
				this.dance_end_clip_names = new string[reader.ReadInt32()];
				for (int i1 = 0; (i1 < this.dance_end_clip_names.Length); i1 = (i1 + 1)) {
					if (reader.ReadBoolean()) {
						this.dance_end_clip_names[i1] = reader.ReadString();
					}
				}
			}
			this.dance_end_time = reader.ReadSingle();
			if (reader.ReadBoolean()) {
				this.dance_start_clip_names = new string[reader.ReadInt32()];
				for (int i2 = 0; (i2 < this.dance_start_clip_names.Length); i2 = (i2 + 1)) {
					if (reader.ReadBoolean()) {
						this.dance_start_clip_names[i2] = reader.ReadString();
					}
				}
			}
			this.dance_start_time = reader.ReadSingle();
			this.game_mode = ((GameMode)(System.Enum.Parse(typeof(GameMode), reader.ReadString())));
			this.id = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
		}
	}
}
