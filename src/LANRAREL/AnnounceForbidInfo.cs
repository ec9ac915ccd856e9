/*
 * Message of type 123 describing a GRoleForbid record for the entity given by id and id_type, plus
 * localsid and a disconnect byte. Fields go out as long, sbyte, uint, record, sbyte, and unmarshal
 * reads the same sequence, filling forbid in place. Clone copies the scalars and takes forbid's
 * own Clone result.
 */
using System;

namespace LANRAREL
{
	//Served by Friends 
	//GLinkServer->GProviderServer
	public class AnnounceForbidInfo : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 123;
		public long id;
		/// <summary>
		/// One signed byte on the wire, written between id and localsid.
		/// </summary>
		public sbyte id_type;
		public uint localsid; //如果本地不用回复,那么localsid=0
		public LANRAREL.Rpcdata.GRoleForbid forbid;
		public sbyte disconnect;
		public AnnounceForbidInfo() : base(123, 384, 1)
		{
			id = 0L;
			id_type = 0;
			localsid = 0; 
			forbid = new LANRAREL.Rpcdata.GRoleForbid();
			disconnect = 0;
		}

		public override System.Object Clone() 
		{
			AnnounceForbidInfo o = new AnnounceForbidInfo();
			o.id = id;
			o.id_type = id_type;
			o.localsid = localsid;
			o.forbid = (LANRAREL.Rpcdata.GRoleForbid)forbid.Clone();
			o.disconnect = disconnect;
			return o;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) 
		{
			os.marshal(id);
			os.marshal(id_type);
			os.marshal(localsid);
			os.marshal(forbid);
			os.marshal(disconnect);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) 
		{
			id = os.unmarshal_long();
			id_type = os.unmarshal_sbyte();
			localsid = os.unmarshal_uint();
			os.unmarshal(forbid);
			disconnect = os.unmarshal_sbyte();
			return os;
		}
	}
}
