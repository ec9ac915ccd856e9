/*
 * Loads a dynamic-note definition made of note groups, each with a weight named properbility, plus
 * a score_addition and a trigger description. The top-level _Load reads id and name first. It then
 * builds each NoteGroupInfo and the TriggerInfo through SerializeObjectFactory from a type name in
 * the stream and lets each object's own Load read from the same reader, so nested bytes sit inline
 * between the parent's fields.
 */
using System;
using Metadata;
using UnityEngine;
using System.IO;

namespace Metadata
{	
	[System.Serializable]
	public class DynamicNoteTemplate : Template
	{
		[System.Serializable]
		public enum TriggerType
		{
			Properbility,
			BeatAssociated
		}		
		
		[System.Serializable]
		public class NoteGroupInfo : SerializableMetadata
		{
			public DynamicNoteGroup group;
			public float properbility;
			public NoteGroupInfo()
			{
			}
			
			protected override void _Load(BinaryReader reader)
			{
				this.group = ((DynamicNoteGroup)(System.Enum.Parse(typeof(DynamicNoteGroup), reader.ReadString())));
				this.properbility = reader.ReadSingle();
			}
		}		
		
		[System.Serializable]
		public class TriggerInfo : SerializableMetadata
		{
			public DynamicNoteTemplate.TriggerType type;
			public float[] properbilities;
			public int beat_associated_interval;
			public int beat_associated_note_count;
			public TriggerInfo()
			{
			}
			
			protected override void _Load(BinaryReader reader)
			{
				this.beat_associated_interval = reader.ReadInt32();
				this.beat_associated_note_count = reader.ReadInt32();
				if (reader.ReadBoolean()) {
					this.properbilities = new float[reader.ReadInt32()];
					for (int i1 = 0; (i1 < this.properbilities.Length); i1 = (i1 + 1)) {
						// Float arrays carry no per-element flag. After the length come exactly
						// that many four-byte values.
						this.properbilities[i1] = reader.ReadSingle();
					}
				}
				// All four fields are read whatever type says, so every record carries the
				// probability list slot and both beat_associated counts.
				this.type = ((DynamicNoteTemplate.TriggerType)(System.Enum.Parse(typeof(DynamicNoteTemplate.TriggerType), reader.ReadString())));
			}
		}
		
		public DynamicNoteTemplate.NoteGroupInfo[] note_groups;
		public float score_addition;
		public DynamicNoteTemplate.TriggerInfo trigger_info;
		public DynamicNoteTemplate()
		{
		}
		
		protected override void _Load(BinaryReader reader)
		{
			this.id = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				this.note_groups = new DynamicNoteTemplate.NoteGroupInfo[reader.ReadInt32()];
				for (int i1 = 0; (i1 < this.note_groups.Length); i1 = (i1 + 1)) {
					if (reader.ReadBoolean()) {
						// The type name read here decides which class SerializeObjectFactory
						// builds. The cast throws InvalidCastException if that object is not a
						// NoteGroupInfo. Load must finish before the next element flag is read,
						// because this element's bytes come first.
						this.note_groups[i1] = ((DynamicNoteTemplate.NoteGroupInfo)(SerializeObjectFactory.Create(reader.ReadString())));
						this.note_groups[i1].Load(reader);
					}
				}
			}
			this.score_addition = reader.ReadSingle();
			if (reader.ReadBoolean()) {
				this.trigger_info = ((DynamicNoteTemplate.TriggerInfo)(SerializeObjectFactory.Create(reader.ReadString())));
				this.trigger_info.Load(reader);
			}
		}
	}
}
