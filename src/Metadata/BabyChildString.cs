/*
 * Holds baby-related message strings. _Load reads each one from a binary stream behind a one-byte
 * presence flag, and a false flag leaves that field unchanged.
 */
using System;
using System.IO;

namespace Metadata
{
	[Serializable]
	public class BabyChildString : Config
	{
		public string misMatchGender;
		public string noBabyYet;
		public string noBabyOut;
		public string curEquipUsed;
		public string babyHungry;
		public string characterChanged;
		public string characterChangeWithSkill;
		public string babyTooFull;
		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean())
			{
				this.babyHungry = reader.ReadString();
			}
			if (reader.ReadBoolean())
			{
				this.babyTooFull = reader.ReadString();
			}
			if (reader.ReadBoolean())
			{
				// The reads follow the names alphabetically ignoring case, which puts
				// characterChanged before characterChangeWithSkill. Swapping these two reads would
				// load each string into the other field.
				this.characterChanged = reader.ReadString();
			}
			if (reader.ReadBoolean())
			{
				this.characterChangeWithSkill = reader.ReadString();
			}
			if (reader.ReadBoolean())
			{
				this.curEquipUsed = reader.ReadString();
			}
			if (reader.ReadBoolean())
			{
				this.misMatchGender = reader.ReadString();
			}
			if (reader.ReadBoolean())
			{
				this.name = reader.ReadString();
			}
			if (reader.ReadBoolean())
			{
				this.noBabyOut = reader.ReadString();
			}
			if (reader.ReadBoolean())
			{
				this.noBabyYet = reader.ReadString();
			}
		}
	}
}
