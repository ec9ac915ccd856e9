/*
 * Loads two prompt texts, the inherited name and a list of status hint strings from a binary
 * stream. Each string, the list and each list element carry a presence flag, so any of them may be
 * null after loading.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	[Serializable]
	public class SystemStatusString : Config
	{
		public string[] status_hints;
		public string hint_ask_relogin;
		public string hint_ask_go_online;


		public SystemStatusString()
		{}

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) { hint_ask_go_online = reader.ReadString(); }
			if (reader.ReadBoolean()) { hint_ask_relogin = reader.ReadString(); }
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
			if (reader.ReadBoolean())
			{
				status_hints = new string[reader.ReadInt32()];
				for (int i_status_hints = 0; i_status_hints < status_hints.Length; i_status_hints++)
				{
					if (reader.ReadBoolean()) { status_hints[i_status_hints] = reader.ReadString(); }
				}
			}
		}
	}
}
