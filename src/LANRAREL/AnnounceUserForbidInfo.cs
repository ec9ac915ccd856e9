/*
 * Message of type 124, shaped like the role forbid announcements but keyed by a userid byte string
 * instead of a numeric id. The wire order is Octets userid, uint localsid, GRoleForbid record,
 * sbyte disconnect. Unmarshal replaces userid with the Octets the stream returns but fills forbid
 * in place, and Clone copies both objects through their own Clone.
 */
using System;

namespace LANRAREL
{
	//Served by Friends 
	//GLinkServer->GProviderServer
	public class AnnounceUserForbidInfo : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 124;
		public LANRAREL.Common.Octets userid;
		public uint localsid; //如果本地不用回复,那么localsid=0
		public LANRAREL.Rpcdata.GRoleForbid forbid;
		public sbyte disconnect;
		public AnnounceUserForbidInfo() : base(124, 512, 1)
		{
			userid = new LANRAREL.Common.Octets();
			localsid = 0; 
			forbid = new LANRAREL.Rpcdata.GRoleForbid();
			disconnect = 0;
		}

		public override System.Object Clone() 
		{
			AnnounceUserForbidInfo o = new AnnounceUserForbidInfo();
			o.userid = (LANRAREL.Common.Octets)userid.Clone();
			o.localsid = localsid;
			o.forbid = (LANRAREL.Rpcdata.GRoleForbid)forbid.Clone();
			o.disconnect = disconnect;
			return o;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) 
		{
			os.marshal(userid);
			os.marshal(localsid);
			os.marshal(forbid);
			os.marshal(disconnect);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) 
		{
			userid = os.unmarshal_Octets();
			localsid = os.unmarshal_uint();
			os.unmarshal(forbid);
			disconnect = os.unmarshal_sbyte();
			return os;
		}
	}
}
