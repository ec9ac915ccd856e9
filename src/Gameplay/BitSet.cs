/*
 * A growable set of bits stored in 32-bit ints, with bit i held in word i/32 at position i%32.
 * Reads outside the stored words return false, and writes grow the list with zero words.
 * Enumeration and ToString walk every bit of every stored word, lowest index first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Gameplay
{
    internal class BitSet : IEnumerable<bool>, IEnumerable
    {
		public BitSet()
		{
		}
		
		IEnumerator<bool> IEnumerable<bool>.GetEnumerator()
		{
			int	i = 0;
			// Enumeration covers whole words, so after SetBit(33, true) it yields 64 values, with
			// only index 33 true.
			while (i < words.Count * 32)
			{
				yield return	GetBit(i);
				++i;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
        	int	i = 0;
			while (i < words.Count * 32)
			{
				yield return	GetBit(i);
				++i;
			}
		}

		private List<int>	words	= new List<int>();

		public override string ToString()
		{
			StringBuilder	sb	= new StringBuilder();
			foreach(bool b in this)
			{
				sb.Append(b ? "1" : "0");
			}
			
			return	sb.ToString();
		}

		/*
		 * Attribute
		 */
		public bool GetBit(int index)
		{
			if (index < 0)
				return false;
			
			int numIndex = index / 32;
			if (words.Count <= numIndex)
				return false;
			
			int numValue = words[numIndex];
			numIndex = index % 32;
			// Index 37 reads word 1 and tests bit 5, mask 32; negative or out-of-range indexes
			// have already returned false.
			return (0 != (1 << numIndex & numValue));
		}
		
		public void SetBit(int index, bool value)
		{
			if (index < 0)
				return;

			int numIndex = index / 32;
			// Any write beyond the end appends zero words, even one that clears a bit, so clearing
			// bit 100 on an empty set leaves four zero words.
			while (words.Count <= numIndex)
			{
				words.Add(0);
			}
			
			int numValue = words[numIndex];
			int bitIndex = index % 32;
			int numTemp = 1 << bitIndex;
			words[numIndex] = value ? (numTemp | numValue) : (~numTemp & numValue);
		}
    }
}
