/*
 * Holds one action table: a grouped list of key sequences followed by a grouped list of actions,
 * read from the stream in that order. Sequences are found by position and actions by id, and Count
 * is the action group count.
 */
using System.IO;

namespace DanceGame
{
	internal class ActionKeyTable
	{
		private int count;

		private KeySequenceList sequences = new KeySequenceList();

		private KeyActionList actions = new KeyActionList();

		public ActionKeyTable()
		{
		}

		public void Read(BinaryReader reader)
		{
			this.sequences.Read(reader);
			this.count = this.actions.Read(reader);
		}

		public KeyAction GetAction(int id)
		{
			int index = this.actions.IndexOf(id);
			KeyAction action = this.actions[index];
			return action;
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
