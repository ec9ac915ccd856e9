/*
 * Request of type 8920 carrying roleid, an app_receipt byte string and localsid, written and read
 * in that order. The receipt travels as Octets: unmarshal replaces the field with the object the
 * stream returns, and Clone copies it through its own Clone.
 */
using System;

namespace LANRAREL
{
	// Served by TuJian
	// TuJian->GT
	public class AppValidateReceipt : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8920;
		public long roleid;
		public LANRAREL.Common.Octets app_receipt;
		public uint localsid;
		public AppValidateReceipt() : base(8920, 40960, 1)
		{
			roleid = 0L;
			app_receipt = new LANRAREL.Common.Octets();
			localsid = 0; 
		}

		public override System.Object Clone() 
		{
			AppValidateReceipt o = new AppValidateReceipt();
			o.roleid = roleid;
			o.app_receipt = (LANRAREL.Common.Octets)app_receipt.Clone();
			o.localsid = localsid;
			return o;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) 
		{
			os.marshal(roleid);
			// The receipt bytes sit between roleid and localsid on the wire.
			os.marshal(app_receipt);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) 
		{
			roleid = os.unmarshal_long();
			app_receipt = os.unmarshal_Octets();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
