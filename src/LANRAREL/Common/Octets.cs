/*
 * A resizable byte buffer: count tracks the bytes in use, and the array may be larger. reserve
 * grows the capacity by doubling, resize also zeroes newly exposed bytes, and insert and erase
 * shift the tail to open or close a gap. Strings default to UTF-16LE (Encoding.Unicode). Equality
 * and hashing look only at the bytes in use and ignore the capacity.
 */
using System;
using System.Text;

namespace LANRAREL.Common
{
	/// <summary>
	/// A growable byte buffer: size() bytes in use out of capacity(). Text is UTF-16LE unless a
	/// UTF8 member is used.
	/// </summary>
	public class Octets : ICloneable
	{
		private const int DEFAULT_SIZE = 128;
		private byte[] buffer;
		private int count;

		public Octets() : this(DEFAULT_SIZE)
		{
		}

		/// <summary>
		/// Capacity is size and count stays 0; the buffer starts empty.
		/// </summary>
		public Octets(int size)
		{
			buffer = new byte[size];
		}

		public Octets(byte[] bytes) : this(bytes, 0, bytes.Length)
		{
		}

		/// <summary>
		/// Copies the source range, so later changes to the caller's array do not reach this
		/// buffer. Capacity equals size exactly.
		/// </summary>
		public Octets(byte[] bytes, int pos, int size)
		{
			buffer = new byte[size];
			Buffer.BlockCopy(bytes, pos, buffer, 0, size);
			count = size;
		}

		public Octets(Octets o) : this(o.buffer, 0, o.count)
		{
		}

		public Octets(string s) : this(Encoding.Unicode.GetBytes(s))
		{
		}

		public Octets reserve(int size)
		{
			if (size > buffer.Length)
			{
				// Doubling starts from max(capacity, 128). For example, capacity 128 with
				// reserve(300) goes to 256, then 512. Once cap passes int.MaxValue/2, doubling
				// would overflow, so cap becomes size itself.
				int cap = Math.Max(buffer.Length, DEFAULT_SIZE);
				while (cap < size)
					cap = cap > int.MaxValue / 2 ? size : cap * 2;
				byte[] tmp = new byte[cap];
				Buffer.BlockCopy(buffer, 0, tmp, 0, count);
				buffer = tmp;
			}
			return this;
		}

		public Octets resize(int size)
		{
			reserve(size);
			// Bytes past count may hold old data, because clear and erase only move count, so
			// growth zeroes the new range.
			if (size > count)
				Array.Clear(buffer, count, size - count);
			count = size;
			return this;
		}

		public int size()
		{
			return count;
		}

		public int capacity()
		{
			return buffer.Length;
		}

		/// <summary>
		/// Keeps the array and its contents; only count goes back to 0.
		/// </summary>
		public Octets clear()
		{
			count = 0;
			return this;
		}

		/// <summary>
		/// Removes the bytes from index from up to, not including, index to.
		/// </summary>
		public Octets erase(int from, int to)
		{
			// Moves the tail that starts at to down to from. For example, count 10 with erase(2,5)
			// leaves 7 bytes.
			Buffer.BlockCopy(buffer, to, buffer, from, count - to);
			count -= to - from;
			return this;
		}

		public Octets insert(int from, byte[] data, int pos, int size)
		{
			reserve(count + size);
			// reserve above makes room first; the tail then moves up by size so data fits at from.
			Buffer.BlockCopy(buffer, from, buffer, from + size, count - from);
			Buffer.BlockCopy(data, pos, buffer, from, size);
			count += size;
			return this;
		}

		public Octets insert(int from, Octets data)
		{
			return insert(from, data.buffer, 0, data.count);
		}

		public Octets replace(byte[] data)
		{
			// Resetting count first makes the insert write from index 0 and drop the old contents.
			count = 0;
			return insert(0, data, 0, data.Length);
		}

		/// <summary>
		/// The backing array itself; only the first size() bytes are meaningful.
		/// </summary>
		public byte[] array()
		{
			return buffer;
		}

		public byte[] getBytes()
		{
			byte[] b = new byte[count];
			Buffer.BlockCopy(buffer, 0, b, 0, count);
			return b;
		}

		public string getString()
		{
			return Encoding.Unicode.GetString(buffer, 0, count);
		}

		public string getString(string encoding)
		{
			return Encoding.GetEncoding(encoding).GetString(buffer, 0, count);
		}

		public void setString(string s)
		{
			replace(Encoding.Unicode.GetBytes(s));
		}

		public string getUTF8String()
		{
			return Encoding.UTF8.GetString(buffer, 0, count);
		}

		public virtual object Clone()
		{
			return new Octets(this);
		}

		public override bool Equals(object o)
		{
			Octets other = o as Octets;
			// Only the first count bytes are compared; spare capacity never affects equality.
			if (other == null || other.count != count)
				return false;
			return buffer.AsSpan(0, count).SequenceEqual(other.buffer.AsSpan(0, count));
		}

		public override int GetHashCode()
		{
			HashCode h = new HashCode();
			h.AddBytes(buffer.AsSpan(0, count));
			return h.ToHashCode();
		}

		public override string ToString()
		{
			return getString();
		}
	}
}
