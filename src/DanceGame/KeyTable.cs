/*
 * Keeps key entries sorted by sequence, length first, and indexes them by length so that a random
 * sequence of a given length can be drawn. Read inserts each entry in order, then BuildTree gives
 * every length from 1 to 16 a root node over its contiguous run of entries, and Split subdivides
 * each run by the value at each position. GetRandomIndex reads only the root ranges; GetAction and
 * GetSequence take a position in the sorted list.
 */
using System.Collections.Generic;
using System.IO;

namespace DanceGame
{
	internal class KeyTable
	{
		private const int MaxLength = 16;

		private const int ChildCount = 8;

		private KeySortedIndex sortedIndex;

		private KeyTreeNode[] roots = new KeyTreeNode[MaxLength];

		private List<KeyEntry> entries = new List<KeyEntry>();

		public KeyTable()
		{
		}

		public int GetRandomIndex(SeededRandom random, int length)
		{
			int result;
			bool outOfRange = length <= 0 || length > MaxLength;
			if (outOfRange)
			{
				result = -1;
			}
			else
			{
				// Length 5 uses roots[4], the run of entries whose sequences hold five values.
				int start = this.roots[length - 1].Start;
				int end = this.roots[length - 1].End;
				bool isEmpty = start >= end;
				if (isEmpty)
				{
					result = -1;
				}
				else
				{
					int index = random.NextInRange(start, end);
					result = index;
				}
			}
			return result;
		}

		public void Read(BinaryReader reader)
		{
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				KeyEntry entry = new KeyEntry();
				entry.Read(reader);
				this.InsertSorted(entry);
			}
			this.BuildTree();
		}

		private void InsertSorted(KeyEntry entry)
		{
			// Insertion keeps entries ordered by KeySequence.CompareTo, with ties placed after
			// existing equal sequences; this order makes each length one contiguous run.
			int insertAt = 0;
			int j;
			for (j = 0; j < this.entries.Count; j++)
			{
				KeyEntry other = this.entries[j];
				int comparison = entry.Sequence.CompareTo(other.Sequence);
				bool isBefore = comparison < 0;
				if (isBefore)
				{
					insertAt = j;
					break;
				}
			}
			bool atEnd = j == this.entries.Count;
			if (atEnd)
			{
				this.entries.Add(entry);
			}
			else
			{
				this.entries.Insert(insertAt, entry);
			}
		}

		private void BuildTree()
		{
			int start = 0;
			for (int i = 0; i < MaxLength; i++)
			{
				int length = i + 1;
				KeyTreeNode node = this.CreateRange(start, length);
				this.roots[i] = node;
				// Each length's run starts where the previous one ended; a length with no entries
				// gets an empty node, with Start equal to End, at that point.
				start = node.End;
			}
			for (int j = 0; j < MaxLength; j++)
			{
				int length = j + 1;
				this.Split(length, this.roots[j]);
			}
		}

		private KeyTreeNode CreateRange(int start, int length)
		{
			KeyTreeNode node = new KeyTreeNode();
			node.Start = start;
			int i;
			for (i = start; i < this.entries.Count; i++)
			{
				KeyEntry entry = this.entries[i];
				// Stops at the first entry of another length, which relies on the length-first
				// sort.
				bool otherLength = entry.Sequence.Length != length;
				if (otherLength)
				{
					break;
				}
			}
			node.End = i;
			return node;
		}

		private void Split(int length, KeyTreeNode node)
		{
			int depth = node.Depth + 1;
			// Roots have depth -1, so their children split on value 0 and grandchildren on value
			// 1; for length 3 the nodes at depth 2 split on the last value and are not split
			// further.
			bool done = node.Start >= node.End || depth >= length;
			if (!done)
			{
				int position = node.Start;
				for (int i = 0; i < ChildCount; i++)
				{
					KeyTreeNode child = new KeyTreeNode();
					child.Depth = depth;
					child.Value = 1 + i;
					child.Start = position;
					while (position < node.End)
					{
						// Children take values 1 to 8 in order, and each claims the following run
						// of entries whose value at this depth matches.
						bool otherValue = this.entries[position].Sequence[depth] != child.Value;
						if (otherValue)
						{
							break;
						}
						position++;
					}
					child.End = position;
					node.Children[i] = child;
				}
				for (int j = 0; j < ChildCount; j++)
				{
					this.Split(length, node.Children[j]);
				}
			}
		}

		public KeyAction GetAction(int index)
		{
			bool inRange = index >= 0 && index < this.entries.Count;
			KeyAction result;
			if (inRange)
			{
				result = this.entries[index].Action;
			}
			else
			{
				result = null;
			}
			return result;
		}

		public KeySequence GetSequence(int index)
		{
			bool inRange = index >= 0 && index < this.entries.Count;
			KeySequence result;
			if (inRange)
			{
				result = this.entries[index].Sequence;
			}
			else
			{
				result = null;
			}
			return result;
		}

		public IList<KeyEntry> Entries
		{
			get
			{
				return this.entries;
			}
		}
	}
}
