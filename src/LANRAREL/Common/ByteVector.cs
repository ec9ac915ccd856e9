/*
 * Keeps bytes in an ArrayList and writes them to an OctetsStream as a compact count followed by
 * each byte; unmarshal reads back that same layout.
 */
using System;
using System.Collections;

namespace LANRAREL.Common
{
	public class ByteVector : ArrayList, ICloneable, Marshal
	{
		public ByteVector() 
		{
		}
		
		public override object Clone()
		{
			try
			{
				ByteVector o = new ByteVector();
				
				// If any element is not a boxed byte, this cast throws, and the catch below makes
				// Clone return null.
				foreach(byte t in this)
				{
					o.Add(t);
				}
				
				return o;
			}
			catch (Exception)
			{
			}
			return null;
		}
		
		public OctetsStream marshal(OctetsStream os)
		{
			object[] t = this.ToArray();
			
			os.compact_uint32((uint)t.Length);
			for(int i = 0; i < t.Length; i++)
			{
				os.marshal((byte)t[i]);
			}
			return os;
		}
		
		public OctetsStream unmarshal(OctetsStream os)
		{
			// Items read here are appended, so a vector that already holds entries keeps them.
			int s = (int)os.uncompact_uint32();

			for(int i = 0; i < s; i++)
			{
				this.Add(os.unmarshal_byte());
			}
			return os;
		}		
	}
}
