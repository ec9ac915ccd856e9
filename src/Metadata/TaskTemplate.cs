/*
 * Loads one task definition: description texts, display and type enums, two clear-mode and
 * max-repeat pairs, show and accept conditions, a list of award entries, a separate VIP award and
 * several guide ids. _Load reads every field in alphabetical name order, including id and name
 * from Template. It builds the nested conditions and TaskAwardInfo objects by type name through
 * SerializeObjectFactory, and each of them reads its own bytes from the same reader.
 */
using System;
using UnityEngine;
using System.IO;

namespace Metadata
{
	/// <summary> 任务模版定义类，对应server的TaskTemplate </summary>
	[System.Serializable]
	public class TaskTemplate : Template
	{
		public string acceptDesc;
		public string desc;
		public string completeDesc;
		public string targetDesc;
		public string awardDesc;
		public int awardShowID;
		public TaskType style;
		public TaskShowType showStyle;
		public TaskClearMode clear_mode1;
		public int max_repeat1;
		public TaskClearMode clear_mode2;
		public int max_repeat2;
		public int repeat_count;
		public TaskShowCond showCond;
		public TaskAcceptCond acceptCond;
		public string awardIcon;
		public TaskAwardInfo[] awards;
		public TaskAwardInfo vipAwards;
		public int playerGuideID;
		public int awardGuideID;
		public int acceptGuideID;
		public TaskTemplate()
		{
		}
		
		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) {
				// A false flag leaves acceptCond null. showCond follows the same rule further on.
				this.acceptCond = ((TaskAcceptCond)(SerializeObjectFactory.Create(reader.ReadString())));
				this.acceptCond.Load(reader);
			}
			if (reader.ReadBoolean()) {
				this.acceptDesc = reader.ReadString();
			}
			this.acceptGuideID = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				this.awardDesc = reader.ReadString();
			}
			this.awardGuideID = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				this.awardIcon = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				// awards can contain null slots where an element flag was false. vipAwards is
				// stored separately and never appears in this array.
				this.awards = new TaskAwardInfo[reader.ReadInt32()];
				for (int i1 = 0; (i1 < this.awards.Length); i1 = (i1 + 1)) {
					if (reader.ReadBoolean()) {
						this.awards[i1] = ((TaskAwardInfo)(SerializeObjectFactory.Create(reader.ReadString())));
						this.awards[i1].Load(reader);
					}
				}
			}
			this.awardShowID = reader.ReadInt32();
			// Both clear modes are required enum names with no presence flag; an unknown name
			// makes Enum.Parse throw.
			this.clear_mode1 = ((TaskClearMode)(System.Enum.Parse(typeof(TaskClearMode), reader.ReadString())));
			this.clear_mode2 = ((TaskClearMode)(System.Enum.Parse(typeof(TaskClearMode), reader.ReadString())));
			if (reader.ReadBoolean()) {
				this.completeDesc = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				this.desc = reader.ReadString();
			}
			this.id = reader.ReadInt32();
			this.max_repeat1 = reader.ReadInt32();
			this.max_repeat2 = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
			this.playerGuideID = reader.ReadInt32();
			this.repeat_count = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				this.showCond = ((TaskShowCond)(SerializeObjectFactory.Create(reader.ReadString())));
				this.showCond.Load(reader);
			}
			// showStyle precedes style because "sh" sorts before "st".
			this.showStyle = ((TaskShowType)(System.Enum.Parse(typeof(TaskShowType), reader.ReadString())));
			this.style = ((TaskType)(System.Enum.Parse(typeof(TaskType), reader.ReadString())));
			if (reader.ReadBoolean()) {
				this.targetDesc = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				this.vipAwards = ((TaskAwardInfo)(SerializeObjectFactory.Create(reader.ReadString())));
				this.vipAwards.Load(reader);
			}
		}
	}
}
