/*
 * Message of type 123 carrying id, localsid, a GRoleForbid record and a disconnect byte. Unlike
 * AnnounceForbidInfo it has no id_type, so its wire layout is long, uint, record, sbyte. Unmarshal
 * mirrors that order and fills forbid in place, and Clone copies the scalars and takes forbid's
 * own Clone result.
 */
using System;

namespace LANRAREL
{
	//Served by Master 
	//Gamedbd->Master
	public class AnnounceRoleForbidInfo : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 123;
		public long id;
		public uint localsid; //如果本地不用回复,那么localsid=0
		public LANRAREL.Rpcdata.GRoleForbid forbid;
		public sbyte disconnect;
		public AnnounceRoleForbidInfo() : base(123, 384, 1)
		{
			id = 0L;
			localsid = 0; 
			forbid = new LANRAREL.Rpcdata.GRoleForbid();
			disconnect = 0;
		}

		public override System.Object Clone() 
		{
			AnnounceRoleForbidInfo o = new AnnounceRoleForbidInfo();
			o.id = id;
			o.localsid = localsid;
			o.forbid = (LANRAREL.Rpcdata.GRoleForbid)forbid.Clone();
			o.disconnect = disconnect;
			return o;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) 
		{
			os.marshal(id);
			os.marshal(localsid);
			os.marshal(forbid);
			os.marshal(disconnect);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) 
		{
			id = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			os.unmarshal(forbid);
			disconnect = os.unmarshal_sbyte();
			return os;
		}
	}
}
