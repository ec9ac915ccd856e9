/*
 * Message of type 8700 carrying localsid plus a vector of ActivityInfo records. The vector is
 * created once in the constructor and reused: unmarshal fills the existing vector in place instead
 * of replacing it. Clone stores the vector's own Clone result rather than the original reference,
 * and marshal writes the int before the vector, matching the read order.
 */
using System;

namespace LANRAREL
{
	//ActivityManager->Client
	public class ActivityListNotify : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8700;
		public int localsid;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.ActivityInfo> activities;


		public ActivityListNotify() : base(8700, 10000000, 1)
		{
			localsid = 0;
			activities = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.ActivityInfo>();
		}

		public override System.Object Clone() 
		{
			ActivityListNotify o = new ActivityListNotify();
			o.localsid = localsid;
			o.activities = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.ActivityInfo>)activities.Clone();
			return o;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) 
		{
			os.marshal(localsid);
			os.marshal(activities);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) 
		{
			localsid = os.unmarshal_int();
			os.unmarshal(activities);
			return os;
		}
	}
}
