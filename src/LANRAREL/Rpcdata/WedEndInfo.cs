/*
 * Holds two partners' role ids, names and genders plus a bless_value. The seven fields are
 * marshalled and unmarshalled in one order, partner 1 first. Clone clones name1 and name2 so the
 * copy shares no buffers.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class WedEndInfo : MarshalData
	{
		public long roleid1;
		public Octets name1;
		public byte gender1;
		public long roleid2;
		public Octets name2;
		public byte gender2;
		/// <summary>
		/// This is the same field order as WedBlessInfo without its trailing bless_itemid, so the
		/// two layouts differ only by that last int.
		/// </summary>
		public int bless_value;

		public WedEndInfo()
		{
			roleid1 = 0;
			name1 = new Octets();
			gender1 = 0;
			roleid2 = 0;
			name2 = new Octets();
			gender2 = 0;
			bless_value = 0;
		}

		public override Object Clone()
		{
			WedEndInfo o = new WedEndInfo();
			o.roleid1 = roleid1;
			o.name1 = (Octets)name1.Clone();
			o.gender1 = gender1;
			o.roleid2 = roleid2;
			o.name2 = (Octets)name2.Clone();
			o.gender2 = gender2;
			o.bless_value = bless_value;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid1);
			os.marshal(name1);
			os.marshal(gender1);
			os.marshal(roleid2);
			os.marshal(name2);
			os.marshal(gender2);
			os.marshal(bless_value);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid1 = os.unmarshal_long();
			name1 = os.unmarshal_Octets();
			gender1 = os.unmarshal_byte();
			roleid2 = os.unmarshal_long();
			name2 = os.unmarshal_Octets();
			gender2 = os.unmarshal_byte();
			bless_value = os.unmarshal_int();
			return os;
		}
	}
}
