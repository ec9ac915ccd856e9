/*
 * Holds a list of shorts that can be cloned and sent on the wire. marshal writes the count as a
 * compact_uint32 and then each short. unmarshal reads the same layout back.
 */
using System;
using System.Collections;

namespace LANRAREL.Common
{
	public class ShortVector : ArrayList, ICloneable, Marshal
	{
		public ShortVector()
		{
		}

		public override object Clone()
		{
			ShortVector o = new ShortVector();
			// Every element must be a boxed short, since the loop unboxes each one as short.
			foreach(short t in this)
			{
				o.Add(t);
			}
			return o;
		}

		public OctetsStream marshal(OctetsStream os)
		{
			object[] t = this.ToArray();
			os.compact_uint32((uint)t.Length);
			for(int i = 0; i < t.Length; i++)
			{
				os.marshal((short)t[i]);
			}
			return os;
		}

		public OctetsStream unmarshal(OctetsStream os)
		{
			// Read elements are appended after any already held, because the list is not cleared
			// first.
			int s = (int)os.uncompact_uint32();
			for(int i = 0; i < s; i++)
			{
				this.Add(os.unmarshal_short());
			}
			return os;
		}
	}
}
