/*
 * Reply of type 8921 carrying retcode, roleid, a transactionid byte string and localsid. Marshal
 * writes int, long, Octets, uint, and unmarshal reads the same sequence, assigning transactionid
 * from the stream's Octets reader. Clone copies the scalars and takes transactionid's own Clone
 * result.
 */
using System;

namespace LANRAREL
{
	// Served by TuJian
	// GT->TuJian
	public class AppValidateReceipt_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8921;
		public int retcode;
		public long roleid;
		/// <summary>
		/// Holds an empty Octets until unmarshal or the sender fills it.
		/// </summary>
		public LANRAREL.Common.Octets transactionid;
		public uint localsid;
		public AppValidateReceipt_Re() : base(8921, 40960, 1)
		{
			retcode = 0;
			roleid = 0L;
			transactionid = new LANRAREL.Common.Octets();
			localsid = 0; 
		}

		public override System.Object Clone() 
		{
			AppValidateReceipt_Re o = new AppValidateReceipt_Re();
			o.retcode = retcode;
			o.roleid = roleid;
			o.transactionid = (LANRAREL.Common.Octets)transactionid.Clone();
			o.localsid = localsid;
			return o;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) 
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(transactionid);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) 
		{
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			transactionid = os.unmarshal_Octets();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
