/*
 * Keeps longs in an ArrayList and writes them to an OctetsStream as a compact count followed by
 * each long; unmarshal reads back that same layout.
 */
using System;
using System.Collections;

namespace LANRAREL.Common
{
	public class LongVector : ArrayList, ICloneable, Marshal
	{
		public LongVector() 
		{
		}
		
		public override object Clone()
		{
			try
			{
				LongVector o = new LongVector();
				
				// If any element is not a boxed long, this cast throws, and the catch below makes
				// Clone return null.
				foreach(long t in this)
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
				os.marshal((long)t[i]);
			}
			return os;
		}
		
		public OctetsStream unmarshal(OctetsStream os)
		{
			// Items read here are appended, so a vector that already holds entries keeps them.
			int s = (int)os.uncompact_uint32();

			for(int i = 0; i < s; i++)
			{
				this.Add(os.unmarshal_long());
			}
			return os;
		}		
	}
}
