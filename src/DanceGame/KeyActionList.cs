/*
 * Reads groups of action records into one flat list and keeps each group's half-open start/end
 * span by group id. It then maps every action id to its position, so IndexOf followed by the
 * indexer finds an action by id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using App.Layout;

namespace DanceGame
{
	internal class KeyActionList
	{
		private List<KeyAction> actions = new List<KeyAction>();

		private List<int> ranges = new List<int>();

		private Dictionary<int, int> idToIndex = new Dictionary<int, int>();

		public KeyActionList()
		{
		}

		public int Read(BinaryReader reader)
		{
			int groupCount = reader.ReadInt32();
			for (int i = 0; i < groupCount; i++)
			{
				int groupId = reader.ReadInt32();
				int actionCount = reader.ReadInt32();
				int start = this.actions.Count;
				for (int j = 0; j < actionCount; j++)
				{
					KeyAction action = new KeyAction();
					action.Read(reader);
					this.actions.Add(action);
					// Each action is followed by a byte payload and then a payload of two-byte
					// values; both are skipped.
					int size = reader.ReadInt32();
					bool hasBytes = size > 0;
					if (hasBytes)
					{
						reader.ReadBytes(size);
					}
					size = reader.ReadInt32();
					bool hasShorts = size > 0;
					if (hasShorts)
					{
						reader.ReadBytes(size * 2);
					}
				}
				int end = this.actions.Count;
				// Group ids are 1-based: id 3 uses slots 4 and 5, so the list is padded with -1 to
				// length 6 first, and id 0 would index -2 and throw.
				bool tooShort = this.ranges.Count < groupId * 2;
				if (tooShort)
				{
					int k = this.ranges.Count;
					while (k < groupId * 2)
					{
						this.ranges.Add(-1);
						k = k + 1;
					}
				}
				this.ranges[(groupId - 1) * 2] = start;
				this.ranges[(groupId - 1) * 2 + 1] = end;
				actionCount = reader.ReadInt32();
				bool hasExtra = actionCount > 0;
				if (hasExtra)
				{
					// At most one extra action is expected per group; it and the two ints after it
					// are read only to advance the stream.
					DebugLog.Assert(1 == actionCount);
					KeyAction extra = new KeyAction();
					extra.Read(reader);
					reader.ReadInt32();
					reader.ReadInt32();
				}
			}
			for (int k = 0; k < this.actions.Count; k = k + 1)
			{
				// Dictionary.Add throws on a repeated id, so ids must be unique across all groups.
				this.idToIndex.Add(this.actions[k].Id, k);
			}
			return groupCount;
		}

		public int IndexOf(int id)
		{
			return this.idToIndex.Get(id, -1);
		}

		public KeyAction this[int index]
		{
			get
			{
				// Any index outside the list, such as -1, yields null instead of throwing.
				bool inRange = index >= 0 && index < this.actions.Count;
				KeyAction result;
				if (inRange)
				{
					result = this.actions[index];
				}
				else
				{
					result = null;
				}
				return result;
			}
		}
	}
}
