/*
 * Adds a read cursor to Octets. Every marshal call appends at the end, while every unmarshal call
 * reads forward from pos through take, which bounds-checks and advances. Fixed-width numbers go
 * big-endian through BinaryPrimitives, floats go as their bit patterns, and unsigned values reuse
 * the signed writers. compact_uint32 writes a variable-length number whose first byte's top bits
 * give its width.
 */
using System;
using System.Buffers.Binary;

namespace LANRAREL.Common
{
	/// <summary>
	/// Octets with a read position. Numbers go big-endian; an Octets goes as its size
	/// (compact_uint32) then its bytes. A read past the end throws MarshalException.
	/// </summary>
	public class OctetsStream : Octets
	{
		private int pos;

		public OctetsStream()
		{
		}

		public OctetsStream(Octets o) : base(o)
		{
		}

		public int position()
		{
			return pos;
		}

		public void position(int p)
		{
			pos = p;
		}

		public bool eos()
		{
			// True when the cursor has reached the bytes in use.
			return pos == size();
		}

		public override object Clone()
		{
			// The copy keeps the read position, so it continues where this stream stands.
			OctetsStream o = new OctetsStream(this);
			o.pos = pos;
			return o;
		}

		private OctetsStream push(byte[] b)
		{
			insert(size(), b, 0, b.Length);
			return this;
		}

		private Span<byte> take(int n)
		{
			// Testing n > size() - pos avoids the overflow of pos + n. A negative n from a bad
			// length also throws.
			if (n < 0 || n > size() - pos)
				throw new MarshalException();
			// The span views the backing array and is read at once; unmarshal_Octets copies it
			// with ToArray.
			Span<byte> s = array().AsSpan(pos, n);
			pos += n;
			return s;
		}

		public OctetsStream marshal(byte x)
		{
			return push(new byte[] { x });
		}

		public OctetsStream marshal(sbyte x)
		{
			return marshal((byte)x);
		}

		public OctetsStream marshal(bool x)
		{
			return marshal((byte)(x ? 1 : 0));
		}

		public OctetsStream marshal(short x)
		{
			byte[] b = new byte[2];
			BinaryPrimitives.WriteInt16BigEndian(b, x);
			return push(b);
		}

		public OctetsStream marshal(ushort x)
		{
			return marshal((short)x);
		}

		public OctetsStream marshal(int x)
		{
			byte[] b = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian(b, x);
			return push(b);
		}

		public OctetsStream marshal(uint x)
		{
			return marshal((int)x);
		}

		public OctetsStream marshal(long x)
		{
			byte[] b = new byte[8];
			BinaryPrimitives.WriteInt64BigEndian(b, x);
			return push(b);
		}

		public OctetsStream marshal(float x)
		{
			return marshal(BitConverter.SingleToInt32Bits(x));
		}

		public OctetsStream marshal(double x)
		{
			return marshal(BitConverter.DoubleToInt64Bits(x));
		}

		public OctetsStream marshal(Octets x)
		{
			compact_uint32((uint)x.size());
			insert(size(), x.array(), 0, x.size());
			return this;
		}

		public OctetsStream marshal(Marshal x)
		{
			return x.marshal(this);
		}

		/// <summary>
		/// 1 byte below 0x80, 2 bytes (0x8000 set) below 0x4000, 4 bytes (0xC0000000 set) below
		/// 0x20000000, else 0xE0 followed by the 4 bytes of x.
		/// </summary>
		public OctetsStream compact_uint32(uint x)
		{
			// For example, 300 (0x12C) is below 0x4000 and goes as the two bytes 0x81 0x2C. Values
			// from 0x20000000 up take five bytes.
			if (x < 0x80)
				return marshal((byte)x);
			if (x < 0x4000)
				return marshal((short)(x | 0x8000));
			if (x < 0x20000000)
				return marshal((int)(x | 0xC0000000));
			marshal((byte)0xE0);
			return marshal(x);
		}

		public uint uncompact_uint32()
		{
			// The switch below peeks array()[pos] directly, without take, so an empty remainder
			// must be caught here.
			if (eos())
				throw new MarshalException();
			// Only the top three bits of the first byte are tested. With 0xE0, the marker byte is
			// skipped and 4 bytes follow. 0xC0 keeps 29 bits. 0x80 and 0xA0 keep 14 bits, so 0x81
			// 0x2C gives 0x812C & 0x3FFF = 300. Any other value is a single byte.
			switch (array()[pos] & 0xE0)
			{
			case 0xE0:
				unmarshal_byte();
				return unmarshal_uint();
			case 0xC0:
				return unmarshal_uint() & 0x1FFFFFFF;
			case 0xA0:
			case 0x80:
				return (uint)(unmarshal_ushort() & 0x3FFF);
			}
			return unmarshal_byte();
		}

		public byte unmarshal_byte()
		{
			return take(1)[0];
		}

		public sbyte unmarshal_sbyte()
		{
			return (sbyte)unmarshal_byte();
		}

		public bool unmarshal_boolean()
		{
			return unmarshal_byte() != 0;
		}

		public short unmarshal_short()
		{
			return BinaryPrimitives.ReadInt16BigEndian(take(2));
		}

		public ushort unmarshal_ushort()
		{
			return (ushort)unmarshal_short();
		}

		public int unmarshal_int()
		{
			return BinaryPrimitives.ReadInt32BigEndian(take(4));
		}

		public uint unmarshal_uint()
		{
			return (uint)unmarshal_int();
		}

		public long unmarshal_long()
		{
			return BinaryPrimitives.ReadInt64BigEndian(take(8));
		}

		public float unmarshal_float()
		{
			return BitConverter.Int32BitsToSingle(unmarshal_int());
		}

		public double unmarshal_double()
		{
			return BitConverter.Int64BitsToDouble(unmarshal_long());
		}

		public Octets unmarshal_Octets()
		{
			// A length above int.MaxValue turns negative in the cast, so take throws
			// MarshalException.
			int n = (int)uncompact_uint32();
			return new Octets(take(n).ToArray());
		}

		public OctetsStream unmarshal(Marshal x)
		{
			return x.unmarshal(this);
		}
	}
}
