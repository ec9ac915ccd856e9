/*
 * Fills one mapping record that links body and face animation names to gfx names, a gfx path and a
 * gfx time, reading it from a binary stream. _Load reads every field in alphabetical order of
 * field name, not declaration order, including id and name inherited from Template, so the stream
 * layout must match this sequence exactly.
 */
using System;
using UnityEngine;
using System.IO;

namespace Metadata
{
	/// <summary>
	/// 描述动作动画对应的画面的一个对应关系
	/// </summary>
	[System.Serializable]
	public class AnimationGFXMappingTemplate : Template
	{
		public string body_anim_name;
		public string face_anim_name;
		public string gfx_name_male;
		public string gfx_name_female;
		public string gfx_path;
		public float gfx_time;
		public int ver;
		public AnimationGFXMappingTemplate()
		{
		}	
		
		protected override void _Load(BinaryReader reader)
		{
			// Each optional string is preceded by a presence flag. When the flag is false, no
			// string bytes follow and the field keeps its current value, which is null on a new
			// object.
			if (reader.ReadBoolean()) {
				this.body_anim_name = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				this.face_anim_name = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				this.gfx_name_female = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				this.gfx_name_male = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				this.gfx_path = reader.ReadString();
			}
			// gfx_time has no presence flag and always takes four bytes.
			this.gfx_time = reader.ReadSingle();
			this.id = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
			this.ver = reader.ReadInt32();
		}
	}
}
