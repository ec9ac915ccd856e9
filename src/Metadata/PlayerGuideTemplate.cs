/*
 * Loads player-guide data. A PlayerGuideTemplate holds an ordered array of PlayerGuideStep
 * objects, and each step carries input blocking, glitter areas, a list-item glitter, NPC lines
 * split by boy and girl, trigger areas and two GameStatusBase conditions.
 * PlayerGuideConditionedStep extends a step with conditions and its own nested step array, so
 * steps can form a tree. Every nested object is rebuilt from a type name through
 * SerializeObjectFactory, followed by its own Load on the same reader, and each loader reads
 * fields in alphabetical name order.
 */
using System;
using UnityEngine;
using System.IO;

namespace Metadata
{
	[System.Serializable]
	public class PlayerGuideStep : SerializableMetadata
	{			
		/// <summary>
		/// blockInput defaults to true, but _Load always overwrites it from the stream, so the
		/// default only applies to steps created in code.
		/// </summary>
		public bool					blockInput = true;
		public bool					canBackward;
		public Glitter				changeCategoryArea;
		public Glitter				changePageArea;
		public string				checkButtonLabel;
		public Glitter[]			glitterAreas;
		public ListItemGlitter		listGlitter;
		public string[]				npcWords_boy;
		public string[]				npcWords_girl;
		/// <summary>
		/// Read as a raw uint with ReadUInt32; its bits are not interpreted anywhere in this code.
		/// </summary>
		public uint					statesNeedCheck;
		public GameStatusBase		statusNeedForPassStep;		
		public GameStatusBase		statusNeedForStep;
		public Trigger[]			triggerAreas;
		public int wakeTemplateID_girl;
		public int wakeTemplateID_boy;

		public PlayerGuideStep ()
		{
		}
		
		protected override void _Load(BinaryReader reader)
		{
			// Both values are bare booleans with no presence flag, one byte each.
			this.blockInput = reader.ReadBoolean();
			this.canBackward = reader.ReadBoolean();
			if (reader.ReadBoolean()) {
				// A single nested object is stored as a presence flag, then a type name for
				// SerializeObjectFactory, then the object's own bytes. The explicit cast throws if
				// the created object is not a Glitter.
				this.changeCategoryArea = ((PlayerGuideStep.Glitter)(SerializeObjectFactory.Create(reader.ReadString())));
				this.changeCategoryArea.Load(reader);
			}
			if (reader.ReadBoolean()) {
				this.changePageArea = ((PlayerGuideStep.Glitter)(SerializeObjectFactory.Create(reader.ReadString())));
				this.changePageArea.Load(reader);
			}
			if (reader.ReadBoolean()) {
				this.checkButtonLabel = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				this.glitterAreas = new PlayerGuideStep.Glitter[reader.ReadInt32()];
				for (int i1 = 0; (i1 < this.glitterAreas.Length); i1 = (i1 + 1)) {
					if (reader.ReadBoolean()) {
						this.glitterAreas[i1] = ((PlayerGuideStep.Glitter)(SerializeObjectFactory.Create(reader.ReadString())));
						this.glitterAreas[i1].Load(reader);
					}
				}
			}
			if (reader.ReadBoolean()) {
				this.listGlitter = ((PlayerGuideStep.ListItemGlitter)(SerializeObjectFactory.Create(reader.ReadString())));
				this.listGlitter.Load(reader);
			}
			if (reader.ReadBoolean()) {
				this.npcWords_boy = new string[reader.ReadInt32()];
				for (int i5 = 0; (i5 < this.npcWords_boy.Length); i5 = (i5 + 1)) {
					if (reader.ReadBoolean()) {
						this.npcWords_boy[i5] = reader.ReadString();
					}
				}
			}
			if (reader.ReadBoolean()) {
				this.npcWords_girl = new string[reader.ReadInt32()];
				for (int i6 = 0; (i6 < this.npcWords_girl.Length); i6 = (i6 + 1)) {
					if (reader.ReadBoolean()) {
						this.npcWords_girl[i6] = reader.ReadString();
					}
				}
			}
			this.statesNeedCheck = reader.ReadUInt32();
			// statusNeedForPassStep sorts before statusNeedForStep, so the pass condition is read
			// first. Either one can be any GameStatusBase subclass, including an OrStatus or
			// AndStatus tree.
			if (reader.ReadBoolean()) {
				this.statusNeedForPassStep = ((GameStatusBase)(SerializeObjectFactory.Create(reader.ReadString())));
				this.statusNeedForPassStep.Load(reader);
			}
			if (reader.ReadBoolean()) {
				this.statusNeedForStep = ((GameStatusBase)(SerializeObjectFactory.Create(reader.ReadString())));
				this.statusNeedForStep.Load(reader);
			}
			if (reader.ReadBoolean()) {
				this.triggerAreas = new PlayerGuideStep.Trigger[reader.ReadInt32()];
				for (int i10 = 0; (i10 < this.triggerAreas.Length); i10 = (i10 + 1)) {
					if (reader.ReadBoolean()) {
						this.triggerAreas[i10] = ((PlayerGuideStep.Trigger)(SerializeObjectFactory.Create(reader.ReadString())));
						this.triggerAreas[i10].Load(reader);
					}
				}
			}
			
			// wakeTemplateID_boy is read before wakeTemplateID_girl, although it is declared after
			// it.
			this.wakeTemplateID_boy = reader.ReadInt32();
			this.wakeTemplateID_girl = reader.ReadInt32();
		}
		
		/// <summary>
		/// Its byte layout is a presence flag, an optional area string, then exactly one type byte.
		/// </summary>
		[System.Serializable]
		public class Glitter : SerializableMetadata
		{					
			public string				glitterArea;
			public byte					glitterType;
			public Glitter ()
			{
			}
			
			protected override void _Load(BinaryReader reader)
			{
				if (reader.ReadBoolean()) {
					this.glitterArea = reader.ReadString();
				}
				this.glitterType = reader.ReadByte();
			}
		}
		
		[System.Serializable]
		public class Trigger : SerializableMetadata
		{			
			public bool					exactlyMatch;
			public string				triggerArea;
			public Trigger ()
			{
			}
			
			protected override void _Load(BinaryReader reader)
			{
				// exactlyMatch is a bare boolean that precedes the optional triggerArea string.
				this.exactlyMatch = reader.ReadBoolean();
				if (reader.ReadBoolean()) {
					this.triggerArea = reader.ReadString();
				}
			}		
		}
		
		[System.Serializable]
		public class ListItemGlitter : SerializableMetadata
		{			
			[System.Serializable]
			public enum SeachType
			{
				Id,
				Pos,
			}			
			
			public int[]				ids_boy;			
			public int[]				ids_girl;
			public string				listName;
			public SeachType			searchType;
			
			public byte					glitterType;				
			public Glitter[]			glitterAreas;
			
			public ListItemGlitter()
			{			
			}
			
			protected override void _Load(BinaryReader reader)
			{
				// glitterAreas sorts first, so the nested Glitter bytes come before this object's
				// own glitterType byte.
				if (reader.ReadBoolean()) {
					this.glitterAreas = new PlayerGuideStep.Glitter[reader.ReadInt32()];
					for (int i1 = 0; (i1 < this.glitterAreas.Length); i1 = (i1 + 1)) {
						if (reader.ReadBoolean()) {
							this.glitterAreas[i1] = ((PlayerGuideStep.Glitter)(SerializeObjectFactory.Create(reader.ReadString())));
							this.glitterAreas[i1].Load(reader);
						}
					}
				}
				this.glitterType = reader.ReadByte();
				if (reader.ReadBoolean()) {
					// The int id arrays have no per-element flags; after the length come exactly
					// that many four-byte values.
					this.ids_boy = new int[reader.ReadInt32()];
					for (int i2 = 0; (i2 < this.ids_boy.Length); i2 = (i2 + 1)) {
						this.ids_boy[i2] = reader.ReadInt32();
					}
				}
				if (reader.ReadBoolean()) {
					this.ids_girl = new int[reader.ReadInt32()];
					for (int i3 = 0; (i3 < this.ids_girl.Length); i3 = (i3 + 1)) {
						this.ids_girl[i3] = reader.ReadInt32();
					}
				}
				if (reader.ReadBoolean()) {
					this.listName = reader.ReadString();
				}
				// The stored name must be Id or Pos; any other string makes Enum.Parse throw.
				this.searchType = ((PlayerGuideStep.ListItemGlitter.SeachType)(System.Enum.Parse(typeof(PlayerGuideStep.ListItemGlitter.SeachType), reader.ReadString())));
			}
		}
	}

	/// <summary>
	/// A step that also carries conditions and child steps.
	/// </summary>
	[System.Serializable]
	public class PlayerGuideConditionedStep : PlayerGuideStep
	{		
		public GameStatusBase[]		conditions;
		public PlayerGuideStep[]	steps;
		
		public PlayerGuideConditionedStep(){
		}
		
		protected override void _Load(BinaryReader reader)
		{
			// The whole PlayerGuideStep read sequence is repeated here instead of calling the base
			// _Load, because conditions and steps fall alphabetically between inherited fields.
			// Any change to PlayerGuideStep._Load must be mirrored here line for line.
			this.blockInput = reader.ReadBoolean();
			this.canBackward = reader.ReadBoolean();
			if (reader.ReadBoolean()) {
				this.changeCategoryArea = ((PlayerGuideStep.Glitter)(SerializeObjectFactory.Create(reader.ReadString())));
				this.changeCategoryArea.Load(reader);
			}
			if (reader.ReadBoolean()) {
				this.changePageArea = ((PlayerGuideStep.Glitter)(SerializeObjectFactory.Create(reader.ReadString())));
				this.changePageArea.Load(reader);
			}
			if (reader.ReadBoolean()) {
				this.checkButtonLabel = reader.ReadString();
			}
			if (reader.ReadBoolean()) {
				// conditions sits between checkButtonLabel and glitterAreas in the stream.
				this.conditions = new GameStatusBase[reader.ReadInt32()];
				for (int i1 = 0; (i1 < this.conditions.Length); i1 = (i1 + 1)) {
					if (reader.ReadBoolean()) {
						this.conditions[i1] = ((GameStatusBase)(SerializeObjectFactory.Create(reader.ReadString())));
						this.conditions[i1].Load(reader);
					}
				}
			}
			if (reader.ReadBoolean()) {
				this.glitterAreas = new PlayerGuideStep.Glitter[reader.ReadInt32()];
				for (int i2 = 0; (i2 < this.glitterAreas.Length); i2 = (i2 + 1)) {
					if (reader.ReadBoolean()) {
						this.glitterAreas[i2] = ((PlayerGuideStep.Glitter)(SerializeObjectFactory.Create(reader.ReadString())));
						this.glitterAreas[i2].Load(reader);
					}
				}
			}
			if (reader.ReadBoolean()) {
				this.listGlitter = ((PlayerGuideStep.ListItemGlitter)(SerializeObjectFactory.Create(reader.ReadString())));
				this.listGlitter.Load(reader);
			}
			if (reader.ReadBoolean()) {
				this.npcWords_boy = new string[reader.ReadInt32()];
				for (int i5 = 0; (i5 < this.npcWords_boy.Length); i5 = (i5 + 1)) {
					if (reader.ReadBoolean()) {
						this.npcWords_boy[i5] = reader.ReadString();
					}
				}
			}
			if (reader.ReadBoolean()) {
				this.npcWords_girl = new string[reader.ReadInt32()];
				for (int i6 = 0; (i6 < this.npcWords_girl.Length); i6 = (i6 + 1)) {
					if (reader.ReadBoolean()) {
						this.npcWords_girl[i6] = reader.ReadString();
					}
				}
			}
			this.statesNeedCheck = reader.ReadUInt32();
			if (reader.ReadBoolean()) {
				this.statusNeedForPassStep = ((GameStatusBase)(SerializeObjectFactory.Create(reader.ReadString())));
				this.statusNeedForPassStep.Load(reader);
			}
			if (reader.ReadBoolean()) {
				this.statusNeedForStep = ((GameStatusBase)(SerializeObjectFactory.Create(reader.ReadString())));
				this.statusNeedForStep.Load(reader);
			}
			if (reader.ReadBoolean()) {
				// Child steps are created by type name, so a child can itself be a
				// PlayerGuideConditionedStep, and loading recurses to whatever depth the data
				// holds.
				this.steps = new PlayerGuideStep[reader.ReadInt32()];
				for (int i8 = 0; (i8 < this.steps.Length); i8 = (i8 + 1)) {
					if (reader.ReadBoolean()) {
						this.steps[i8] = ((PlayerGuideStep)(SerializeObjectFactory.Create(reader.ReadString())));
						this.steps[i8].Load(reader);
					}
				}
			}
			if (reader.ReadBoolean()) {
				this.triggerAreas = new PlayerGuideStep.Trigger[reader.ReadInt32()];
				for (int i9 = 0; (i9 < this.triggerAreas.Length); i9 = (i9 + 1)) {
					if (reader.ReadBoolean()) {
						this.triggerAreas[i9] = ((PlayerGuideStep.Trigger)(SerializeObjectFactory.Create(reader.ReadString())));
						this.triggerAreas[i9].Load(reader);
					}
				}
			}
			this.wakeTemplateID_boy = reader.ReadInt32();
			this.wakeTemplateID_girl = reader.ReadInt32();
		}
	}
	
	/// <summary>
	/// One guide with an id, a name, an open switch, its ordered steps and a PlayerGuideType.
	/// </summary>
	[System.Serializable]
	public class PlayerGuideTemplate : Template
	{
		public PlayerGuideStep[]			steps;
		public PlayerGuideType				type;
		
		/// <summary>
		/// Always overwritten during load, so the true default only holds for objects that are not
		/// loaded.
		/// </summary>
		public bool open = true;
	
		public PlayerGuideTemplate()
		{
		}
		
		protected override void _Load(BinaryReader reader)
		{
			this.id = reader.ReadInt32();
			if (reader.ReadBoolean()) {
				this.name = reader.ReadString();
			}			
			// open is a bare boolean, not a presence flag.
			this.open = reader.ReadBoolean();
			if (reader.ReadBoolean()) {
				this.steps = new PlayerGuideStep[reader.ReadInt32()];
				for (int i1 = 0; (i1 < this.steps.Length); i1 = (i1 + 1)) {
					if (reader.ReadBoolean()) {
						// Each slot can hold a PlayerGuideStep or a PlayerGuideConditionedStep,
						// chosen by the type name. A false element flag leaves the slot null.
						this.steps[i1] = ((PlayerGuideStep)(SerializeObjectFactory.Create(reader.ReadString())));
						this.steps[i1].Load(reader);
					}
				}
			}
			// type comes last because it sorts after steps.
			this.type = ((PlayerGuideType)(System.Enum.Parse(typeof(PlayerGuideType), reader.ReadString())));
		}
	}
}
