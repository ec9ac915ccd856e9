/*
 * Key table with two action lists: the stream holds a grouped list of sequences, then the first
 * action list, then the second. GetAction picks a list by its flag and finds the action by id,
 * while sequences are found by flat position.
 */
using System.IO;

namespace DanceGame
{
	internal class DualKeyTable
	{
		private int count;

		private KeySequenceList sequences = new KeySequenceList();

		private KeyActionList firstActions = new KeyActionList();

		private KeyActionList secondActions = new KeyActionList();

		public DualKeyTable()
		{
		}

		public void Read(BinaryReader reader)
		{
			this.sequences.Read(reader);
			this.count = this.firstActions.Read(reader);
			this.count = this.secondActions.Read(reader);
		}

		public KeyAction GetAction(int id, bool first)
		{
			KeyAction result;
			if (first)
			{
				int index = this.firstActions.IndexOf(id);
				KeyAction action = this.firstActions[index];
				result = action;
			}
			else
			{
				int index = this.secondActions.IndexOf(id);
				KeyAction action = this.secondActions[index];
				result = action;
			}
			return result;
		}

		public KeySequence GetSequence(int index)
		{
			return this.sequences.GetSequence(index);
		}

		public int Count
		{
			get
			{
				return this.count;
			}
		}
	}
}
