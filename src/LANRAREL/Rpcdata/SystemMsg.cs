/*
 * Carries a system message as an int type, an Octets content and a reserved int, serialised in
 * that order. Clone clones content so the copy does not share the buffer, and reserved1 still
 * occupies its slot on the wire.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class SystemMsg : MarshalData
	{
		public int type;
		public Octets content;
		public int reserved1;

		public SystemMsg()
		{
			type = 0;
			content = new Octets();
			reserved1 = 0;
		}

		public override Object Clone()
		{
			SystemMsg o = new SystemMsg();
			o.type = type;
			o.content = (Octets)content.Clone();
			o.reserved1 = reserved1;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(type);
			os.marshal(content);
			os.marshal(reserved1);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			type = os.unmarshal_int();
			content = os.unmarshal_Octets();
			reserved1 = os.unmarshal_int();
			return os;
		}
	}
}
