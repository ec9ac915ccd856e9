/*
 * Defines a family of game-state conditions loaded from binary data. A base class carries a not
 * flag; leaf classes check world type, interface activation, bag and cart item ids, task states, a
 * VIP level range and career progress; OrStatus and AndStatus hold nested conditions. Each
 * subclass overrides _Load without calling the base version and reads not itself, at the position
 * its alphabetical field order gives it. Nested conditions are rebuilt from a type name through
 * SerializeObjectFactory.Create, and each new object loads its own bytes, so a whole condition
 * tree comes from one stream.
 */
using System;
using UnityEngine;
using System.IO;


namespace Metadata
{
	[System.Serializable]
	public class GameStatusBase : SerializableMetadata
	{
		/// <summary>
		/// Every loader in this file reads not, so a new subclass must read it too at its
		/// alphabetical position, or all following bytes are misread.
		/// </summary>
		public bool not;

		public GameStatusBase()
		{
		}

		protected override void _Load(BinaryReader reader)
		{
			this.not = reader.ReadBoolean();
		}

		[System.Serializable]
		public class InterfaceActiveState : GameStatusBase
		{
			public string []			interfaceToActive;
			public string []			interfaceToDeactive;

			public InterfaceActiveState()
			{
			}
			
			protected override void _Load(BinaryReader reader)
			{
				// Both interface arrays precede not in the stream, because "i" sorts before "n".
				if (reader.ReadBoolean()) {
					this.interfaceToActive = new string[reader.ReadInt32()];
					for (int i1 = 0; (i1 < this.interfaceToActive.Length); i1 = (i1 + 1)) {
						if (reader.ReadBoolean()) {
							this.interfaceToActive[i1] = reader.ReadString();
						}
					}
				}
				if (reader.ReadBoolean()) {
					this.interfaceToDeactive = new string[reader.ReadInt32()];
					for (int i2 = 0; (i2 < this.interfaceToDeactive.Length); i2 = (i2 + 1)) {
						if (reader.ReadBoolean()) {
							this.interfaceToDeactive[i2] = reader.ReadString();
						}
					}
				}
				this.not = reader.ReadBoolean();
			}
		}	
				
		[System.Serializable]
		public enum WorldTypeDefine
		{
			LoginWorld=0,
			RoleCreateWorld,
			WaitHall,
			WaitingRoom,
			DanceRoom,			
		}
		
		[System.Serializable]
		public class WorldType : GameStatusBase
		{
			public GameStatusBase.WorldTypeDefine[] types;
			public WorldType()
			{
			}
			
			protected override void _Load(BinaryReader reader)
			{
				// Here not comes first because it sorts before types. Enum elements are bare
				// member names with no per-element flag.
				this.not = reader.ReadBoolean();
				if (reader.ReadBoolean()) {
					this.types = new GameStatusBase.WorldTypeDefine[reader.ReadInt32()];
					for (int i1 = 0; (i1 < this.types.Length); i1 = (i1 + 1)) {
						this.types[i1] = ((GameStatusBase.WorldTypeDefine)(System.Enum.Parse(typeof(GameStatusBase.WorldTypeDefine), reader.ReadString())));
					}
				}
			}
		}

		[System.Serializable]
		public class ItemInBag : GameStatusBase
		{
			public int[] boy_ids;
			public int[] boy_ids_max_count;
			public int[] boy_ids_min_count;
			public int[] girl_ids;
			public int[] girl_ids_max_count;
			public int[] girl_ids_min_count;
			public ItemInBag()
			{
			}
			
			protected override void _Load(BinaryReader reader)
			{
				// The six arrays are independent, each with its own flag and length. Nothing here
				// checks that an id array and its max and min count arrays have equal lengths.
				if (reader.ReadBoolean()) {
					this.boy_ids = new int[reader.ReadInt32()];
					for (int i1 = 0; (i1 < this.boy_ids.Length); i1 = (i1 + 1)) {
						this.boy_ids[i1] = reader.ReadInt32();
					}
				}
				if (reader.ReadBoolean()) {
					this.boy_ids_max_count = new int[reader.ReadInt32()];
					for (int i2 = 0; (i2 < this.boy_ids_max_count.Length); i2 = (i2 + 1)) {
						this.boy_ids_max_count[i2] = reader.ReadInt32();
					}
				}
				if (reader.ReadBoolean()) {
					this.boy_ids_min_count = new int[reader.ReadInt32()];
					for (int i3 = 0; (i3 < this.boy_ids_min_count.Length); i3 = (i3 + 1)) {
						this.boy_ids_min_count[i3] = reader.ReadInt32();
					}
				}
				if (reader.ReadBoolean()) {
					this.girl_ids = new int[reader.ReadInt32()];
					for (int i4 = 0; (i4 < this.girl_ids.Length); i4 = (i4 + 1)) {
						this.girl_ids[i4] = reader.ReadInt32();
					}
				}
				if (reader.ReadBoolean()) {
					this.girl_ids_max_count = new int[reader.ReadInt32()];
					for (int i5 = 0; (i5 < this.girl_ids_max_count.Length); i5 = (i5 + 1)) {
						this.girl_ids_max_count[i5] = reader.ReadInt32();
					}
				}
				if (reader.ReadBoolean()) {
					this.girl_ids_min_count = new int[reader.ReadInt32()];
					for (int i6 = 0; (i6 < this.girl_ids_min_count.Length); i6 = (i6 + 1)) {
						this.girl_ids_min_count[i6] = reader.ReadInt32();
					}
				}
				this.not = reader.ReadBoolean();
			}
		}
				
		[System.Serializable]
		public class ItemInShoppingCart : GameStatusBase
		{
			public int[] boy_ids;
			public int[] girl_ids;
			public ItemInShoppingCart()
			{
			}
			
			protected override void _Load(BinaryReader reader)
			{
				// A false flag leaves the array null, while a true flag with length 0 gives an
				// empty array; the two results are distinct.
				if (reader.ReadBoolean()) {
					this.boy_ids = new int[reader.ReadInt32()];
					for (int i1 = 0; (i1 < this.boy_ids.Length); i1 = (i1 + 1)) {
						this.boy_ids[i1] = reader.ReadInt32();
					}
				}
				if (reader.ReadBoolean()) {
					this.girl_ids = new int[reader.ReadInt32()];
					for (int i2 = 0; (i2 < this.girl_ids.Length); i2 = (i2 + 1)) {
						this.girl_ids[i2] = reader.ReadInt32();
					}
				}
				this.not = reader.ReadBoolean();
			}
		}
		
		[System.Serializable]
		public class TaskStatus : GameStatusBase
		{
			[System.Serializable]		
			public enum TaskState
			{
				notShow,
				canShow,
				canAccept,
				accepted,
				completed,
				awarded,
			}
			
			public int[]					tasks;
			public GameStatusBase.TaskStatus.TaskState[]	status;

			public TaskStatus()
			{
			}
			
			protected override void _Load(BinaryReader reader)
			{
				// status is read before tasks, in alphabetical order even though tasks is declared
				// first, and the two arrays carry separate lengths.
				this.not = reader.ReadBoolean();
				if (reader.ReadBoolean()) {
					this.status = new GameStatusBase.TaskStatus.TaskState[reader.ReadInt32()];
					for (int i1 = 0; (i1 < this.status.Length); i1 = (i1 + 1)) {
						this.status[i1] = ((GameStatusBase.TaskStatus.TaskState)(System.Enum.Parse(typeof(GameStatusBase.TaskStatus.TaskState), reader.ReadString())));
					}
				}
				if (reader.ReadBoolean()) {
					this.tasks = new int[reader.ReadInt32()];
					for (int i2 = 0; (i2 < this.tasks.Length); i2 = (i2 + 1)) {
						this.tasks[i2] = reader.ReadInt32();
					}
				}
			}
		}
				
		[System.Serializable]
		public class VIPStatus : GameStatusBase
		{
			public int vipLevelMin = -1;
			public int vipLevelMax = -1;
			public VIPStatus()
			{
			}
			
			protected override void _Load(BinaryReader reader)
			{
				this.not = reader.ReadBoolean();
				// vipLevelMax is read before vipLevelMin. Both always overwrite the -1
				// initialisers, so -1 survives only on an object that is never loaded.
				this.vipLevelMax = reader.ReadInt32();
				this.vipLevelMin = reader.ReadInt32();
			}
		}
		
		[System.Serializable]
		public class CareerStatus : GameStatusBase
		{
			public int subchapter;
			public bool isopen = true;
			public int maxgrade;
			public int maxscore = -1;
			public int mingrade;
			public int minscore = -1;
			public CareerStatus()
			{
			}
			
			protected override void _Load(BinaryReader reader)
			{
				// The initial values of isopen, maxscore and minscore are always overwritten here.
				// not falls between minscore and subchapter in the stream.
				this.isopen = reader.ReadBoolean();
				this.maxgrade = reader.ReadInt32();
				this.maxscore = reader.ReadInt32();
				this.mingrade = reader.ReadInt32();
				this.minscore = reader.ReadInt32();
				this.not = reader.ReadBoolean();
				this.subchapter = reader.ReadInt32();
			}
		}
						
		[System.Serializable]
		public class OrStatus : GameStatusBase		
		{
			public GameStatusBase[]		statuses;			
			public OrStatus ()
			{
			}
			
			protected override void _Load(BinaryReader reader)
			{
				// Each child slot is optional, and a false element flag leaves a null entry. A
				// child can itself be an OrStatus or AndStatus, so loading recurses as deep as the
				// data nests. Each child consumes its bytes before the next sibling's flag is
				// read.
				this.not = reader.ReadBoolean();
				if (reader.ReadBoolean()) {
					this.statuses = new GameStatusBase[reader.ReadInt32()];
					for (int i1 = 0; (i1 < this.statuses.Length); i1 = (i1 + 1)) {
						if (reader.ReadBoolean()) {
							this.statuses[i1] = ((GameStatusBase)(SerializeObjectFactory.Create(reader.ReadString())));
							this.statuses[i1].Load(reader);
						}
					}
				}
			}
		}
				
		[System.Serializable]
		public class AndStatus : GameStatusBase		
		{
			public GameStatusBase[]		statuses;
						
			public AndStatus ()
			{
			}
			
			protected override void _Load(BinaryReader reader)
			{
				// Reads exactly the same layout as OrStatus. Which of the two classes is built
				// depends only on the type name in the parent's stream.
				this.not = reader.ReadBoolean();
				if (reader.ReadBoolean()) {
					this.statuses = new GameStatusBase[reader.ReadInt32()];
					for (int i1 = 0; (i1 < this.statuses.Length); i1 = (i1 + 1)) {
						if (reader.ReadBoolean()) {
							this.statuses[i1] = ((GameStatusBase)(SerializeObjectFactory.Create(reader.ReadString())));
							this.statuses[i1].Load(reader);
						}
					}
				}
			}
		}
	}
}
