/*
 * Count-prefixed array of 32-bit key values, ordered shorter-first and then value by value, e.g.
 * [1,2] before [1,1,1] and [1,2] before [1,3].
 */
using System;
using System.IO;

namespace DanceGame
{
	internal class KeySequence : IComparable<KeySequence>
	{
		private int[] values = new int[0];

		public KeySequence()
		{
		}

		public void Read(BinaryReader reader)
		{
			int count = reader.ReadInt32();
			this.values = new int[count];
			for (int i = 0; i < count; i++)
			{
				this.values[i] = reader.ReadInt32();
			}
		}

		public int CompareTo(KeySequence other)
		{
			if (this.values.Length < other.values.Length)
			{
				return -1;
			}
			if (this.values.Length > other.values.Length)
			{
				return 1;
			}
			for (int i = 0; i < this.values.Length; i++)
			{
				if (this.values[i] < other.values[i])
				{
					return -1;
				}
				if (this.values[i] > other.values[i])
				{
					return 1;
				}
			}
			return 0;
		}

		public int this[int index]
		{
			get
			{
				return this.values[index];
			}
		}

		/// <summary>
		/// Returns the internal array itself, so a caller's changes alter this sequence.
		/// </summary>
		public int[] Values
		{
			get
			{
				return this.values;
			}
		}

		public int Length
		{
			get
			{
				return this.values.Length;
			}
		}
	}
}
