/*
 * Loads one task award: item arrays for female and male, bind cash, exp, money, a next task id, a
 * rate, title ids for female and male, and a levelRatio switch. Fields are read in alphabetical
 * name order, so awardFemaleItems comes before awardMaleItems and titleFemale before titleMale.
 */
using UnityEngine;
using System.IO;

namespace Metadata
{
	[System.Serializable]
	public class TaskAwardInfo : SerializableMetadata
	{
		public bool levelRatio;
		public int rate;
		public int nextTaskID;
		public int exp;
		public int money;
		public int bindCash;
		public int titleMale;
		public int titleFemale;
		public AwardItem[] awardMaleItems;		
		public AwardItem[] awardFemaleItems;		
		public TaskAwardInfo()
		{
		}	
		
		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				this.awardFemaleItems = new AwardItem[reader.ReadInt32()];
				for (int i1 = 0; (i1 < this.awardFemaleItems.Length); i1 = (i1 + 1)) {
					if (reader.ReadBoolean()) {
						// Each award item is created by type name and reads its own bytes before
						// the next element flag. A false flag leaves a null entry.
						this.awardFemaleItems[i1] = ((AwardItem)(SerializeObjectFactory.Create(reader.ReadString())));
						this.awardFemaleItems[i1].Load(reader);
					}
				}
			}
			if (reader.ReadBoolean()) {
				this.awardMaleItems = new AwardItem[reader.ReadInt32()];
				for (int i2 = 0; (i2 < this.awardMaleItems.Length); i2 = (i2 + 1)) {
					if (reader.ReadBoolean()) {
						this.awardMaleItems[i2] = ((AwardItem)(SerializeObjectFactory.Create(reader.ReadString())));
						this.awardMaleItems[i2].Load(reader);
					}
				}
			}
			this.bindCash = reader.ReadInt32();
			this.exp = reader.ReadInt32();
			// levelRatio is a bare one-byte boolean between the Int32 fields exp and money.
			this.levelRatio = reader.ReadBoolean();
			this.money = reader.ReadInt32();
			this.nextTaskID = reader.ReadInt32();
			this.rate = reader.ReadInt32();
			this.titleFemale = reader.ReadInt32();
			this.titleMale = reader.ReadInt32();
		}
	}
}
