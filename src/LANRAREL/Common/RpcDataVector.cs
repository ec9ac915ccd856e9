using System;
using System.Collections.Generic;

namespace LANRAREL.Common
{
	/// <summary>
	/// A list of records: the count as compact_uint32, then each record.
	/// </summary>
	public class RpcDataVector<T> : List<T>, ICloneable, Marshal where T : Marshal, new()
	{
		public RpcDataVector()
		{
		}

		public void Add(object t)
		{
			base.Add((T)t);
		}

		public object Clone()
		{
			RpcDataVector<T> o = new RpcDataVector<T>();
			foreach(T t in this)
			{
				ICloneable c = t as ICloneable;
				o.Add(c != null ? (T)c.Clone() : t);
			}
			return o;
		}

		public OctetsStream marshal(OctetsStream os)
		{
			os.compact_uint32((uint)Count);
			foreach(T t in this)
			{
				t.marshal(os);
			}
			return os;
		}

		/// <summary>
		/// Appends to the current contents, as the other vectors do.
		/// </summary>
		public OctetsStream unmarshal(OctetsStream os)
		{
			uint s = os.uncompact_uint32();
			for(uint i = 0; i < s; i++)
			{
				T t = new T();
				t.unmarshal(os);
				Add(t);
			}
			return os;
		}
	}
}
