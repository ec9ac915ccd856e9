/*
 * Loads the play room stat labels and the quit confirmation text, plus the inherited name, as
 * optional strings in alphabetical order of field name. Each clear presence flag leaves its field
 * null and reads nothing more for it.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	[Serializable]
	internal class PlayRoomString : Config
	{
		public string statsAccuracy;
		public string statsCombo;
		public string statsScore;
		public string statsEvaluate;
		public string quitPlayRoomConfirm;
		public PlayRoomString()
		{}

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
			if (reader.ReadBoolean()) { quitPlayRoomConfirm = reader.ReadString(); }
			if (reader.ReadBoolean()) { statsAccuracy = reader.ReadString(); }
			if (reader.ReadBoolean()) { statsCombo = reader.ReadString(); }
			if (reader.ReadBoolean()) { statsEvaluate = reader.ReadString(); }
			if (reader.ReadBoolean()) { statsScore = reader.ReadString(); }
		}
	}
}
