/*
 * Orders a KeyTable's entry positions by KeyEntry.CompareTo, which compares sequence length and
 * then action time. Each new position is inserted before the first listed entry that compares
 * greater.
 */
using System;
using System.Collections.Generic;

namespace DanceGame
{
	internal class KeySortedIndex
	{
		private KeyTable table;

		private List<int> sortedIndices = new List<int>();

		public KeySortedIndex(KeyTable table)
		{
			this.table = table;
			int count = table.Entries.Count;
			for (int i = 0; i < count; i++)
			{
				this.Insert(i);
			}
		}

		private void Insert(int index)
		{
			KeyEntry item = this.table.Entries[index];
			int insertAt = 0;
			int j;
			for (j = 0; j < this.sortedIndices.Count; j++)
			{
				int otherIndex = this.sortedIndices[j];
				KeyEntry other = this.table.Entries[otherIndex];
				int comparison = item.CompareTo(other);
				bool isBefore = comparison < 0;
				if (isBefore)
				{
					insertAt = j;
					break;
				}
			}
			// Ties go after existing equal entries, so the order is stable.
			bool atEnd = j == this.sortedIndices.Count;
			if (atEnd)
			{
				this.sortedIndices.Add(index);
			}
			else
			{
				this.sortedIndices.Insert(insertAt, index);
			}
		}
	}
}
