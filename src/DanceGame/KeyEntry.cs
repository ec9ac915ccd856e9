/*
 * Pairs a key sequence with its action, read in that order. Entries are ordered by sequence length
 * and then by action time, unlike KeySequence's own ordering, which breaks length ties by the
 * values.
 */
using System;
using System.IO;

namespace DanceGame
{
	internal class KeyEntry : IComparable<KeyEntry>
	{
		private KeySequence sequence = new KeySequence();

		private KeyAction action = new KeyAction();

		public KeyEntry()
		{
		}

		public void Read(BinaryReader reader)
		{
			this.sequence.Read(reader);
			this.action.Read(reader);
		}

		public int CompareTo(KeyEntry other)
		{
			int result;
			// Equal length and time compare as 0 even when the values differ.
			if (this.Sequence.Length < other.Sequence.Length)
			{
				result = -1;
			}
			else if (this.Sequence.Length > other.Sequence.Length)
			{
				result = 1;
			}
			else if (this.Action.Time < other.Action.Time)
			{
				result = -1;
			}
			else if (this.Action.Time > other.Action.Time)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		public KeySequence Sequence
		{
			get
			{
				return this.sequence;
			}
		}

		public KeyAction Action
		{
			get
			{
				return this.action;
			}
		}
	}
}
