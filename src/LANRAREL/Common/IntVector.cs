/*
 * Keeps ints in an ArrayList and writes them to an OctetsStream as a compact count followed by
 * each int; unmarshal reads back that same layout.
 */
using System;
using System.Collections;

namespace LANRAREL.Common
{
	public class IntVector : ArrayList, ICloneable, Marshal
	{
		public IntVector() 
		{
		}
		
		public override object Clone()
		{
			try
			{
				IntVector o = new IntVector();
				
				// If any element is not a boxed int, this cast throws, and the catch below makes
				// Clone return null.
				foreach(int t in this)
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
				os.marshal((int)t[i]);
			}
			return os;
		}
		
		public OctetsStream unmarshal(OctetsStream os)
		{
			// Items read here are appended, so a vector that already holds entries keeps them.
			int s = (int)os.uncompact_uint32();

			for(int i = 0; i < s; i++)
			{
				this.Add(os.unmarshal_int());
			}
			return os;
		}		
	}
}
