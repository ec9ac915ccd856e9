/*
 * Describes one shopping entry by id, index, count, slot and an Octets content payload. marshal
 * and unmarshal keep these five fields in one order. Clone clones content, so the copy's buffer is
 * separate.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class ShoppingDetail : MarshalData
	{
		public int id;
		public int index;
		public int count;
		/// <summary>
		/// slot is sbyte (-128..127) and uses the sbyte overloads in both directions.
		/// </summary>
		public sbyte slot;
		public Octets content;

		public ShoppingDetail()
		{
			id = 0;
			index = 0;
			count = 0;
			slot = 0;
			content = new Octets();
		}

		public override Object Clone()
		{
			ShoppingDetail o = new ShoppingDetail();
			o.id = id;
			o.index = index;
			o.count = count;
			o.slot = slot;
			o.content = (Octets)content.Clone();
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(id);
			os.marshal(index);
			os.marshal(count);
			os.marshal(slot);
			os.marshal(content);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			id = os.unmarshal_int();
			index = os.unmarshal_int();
			count = os.unmarshal_int();
			slot = os.unmarshal_sbyte();
			content = os.unmarshal_Octets();
			return os;
		}
	}
}
