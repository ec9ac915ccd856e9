/*
 * Reads groups of key sequences into one flat list in stream order and records each group's
 * half-open start/end span in ranges at slots (groupId - 1) * 2 and the one after. Unseen group
 * slots are padded with -1, and lookups go by flat position.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DanceGame
{
	internal class KeySequenceList
	{
		private List<KeySequence> sequences = new List<KeySequence>();

		private List<int> ranges = new List<int>();

		public KeySequenceList()
		{
		}

		public void Read(BinaryReader reader)
		{
			int groupCount = reader.ReadInt32();
			for (int i = 0; i < groupCount; i++)
			{
				int groupId = reader.ReadInt32();
				int sequenceCount = reader.ReadInt32();
				int start = this.sequences.Count;
				for (int j = 0; j < sequenceCount; j++)
				{
					KeySequence sequence = new KeySequence();
					sequence.Read(reader);
					this.sequences.Add(sequence);
				}
				int end = this.sequences.Count;
				// Group ids must be 1 or more, since each id owns two slots counted from 1.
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
			}
		}

		public KeySequence GetSequence(int index)
		{
			// Positions outside the list give null rather than throwing.
			bool inRange = index >= 0 && index < this.sequences.Count;
			KeySequence result;
			if (inRange)
			{
				result = this.sequences[index];
			}
			else
			{
				result = null;
			}
			return result;
		}
	}
}
