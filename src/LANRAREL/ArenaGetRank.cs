/*
 * Request of type 9032 carrying roleid, serverid, arenaid, a one-byte rank_type and localsid. All
 * fields are scalars, so Clone is a plain field copy. Marshal writes long, int, int, byte, uint,
 * and unmarshal reads them back in the same order.
 */
using System;

namespace LANRAREL
{
	//C->P
	public class ArenaGetRank : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 9032;
		public long roleid;
		public int serverid;
		public int arenaid;
		/// <summary>
		/// Unsigned byte on the wire, read back with unmarshal_byte, so only values 0 to 255 fit.
		/// </summary>
		public byte rank_type;
		public uint localsid;
		public ArenaGetRank() : base(9032, 128, 1)
		{
			roleid = 0L;
			serverid = 0;
			arenaid = 0;
			rank_type = 0;
			localsid = 0; 
		}

		public override System.Object Clone() 
		{
			ArenaGetRank o = new ArenaGetRank();
			o.roleid = roleid;
			o.serverid = serverid;
			o.arenaid = arenaid;
			o.rank_type = rank_type;
			o.localsid = localsid;
			return o;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) 
		{
			os.marshal(roleid);
			os.marshal(serverid);
			os.marshal(arenaid);
			os.marshal(rank_type);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) 
		{
			roleid = os.unmarshal_long();
			serverid = os.unmarshal_int();
			arenaid = os.unmarshal_int();
			rank_type = os.unmarshal_byte();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
