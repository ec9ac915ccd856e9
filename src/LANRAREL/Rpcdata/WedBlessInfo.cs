/*
 * Carries a blessing for a couple: each partner's role id, name and gender, plus a bless_value and
 * a bless_itemid. marshal and unmarshal handle the eight fields in the same order, partner 1
 * before partner 2. Clone clones both names so the copy owns its buffers.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class WedBlessInfo : MarshalData
	{
		public long roleid1;
		public Octets name1;
		public byte gender1;
		public long roleid2;
		public Octets name2;
		public byte gender2;
		public int bless_value;
		public int bless_itemid;

		public WedBlessInfo()
		{
			roleid1 = 0;
			name1 = new Octets();
			gender1 = 0;
			roleid2 = 0;
			name2 = new Octets();
			gender2 = 0;
			bless_value = 0;
			bless_itemid = 0;
		}

		public override Object Clone()
		{
			WedBlessInfo o = new WedBlessInfo();
			o.roleid1 = roleid1;
			o.name1 = (Octets)name1.Clone();
			o.gender1 = gender1;
			o.roleid2 = roleid2;
			o.name2 = (Octets)name2.Clone();
			o.gender2 = gender2;
			o.bless_value = bless_value;
			o.bless_itemid = bless_itemid;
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
			os.marshal(bless_itemid);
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
			// This layout matches WedEndInfo field for field up to bless_value and adds
			// bless_itemid after it.
			bless_value = os.unmarshal_int();
			bless_itemid = os.unmarshal_int();
			return os;
		}
	}
}
