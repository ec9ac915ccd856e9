/*
 * Message of type 9031 carrying roleid, serverid, arenaid, a vector of RoleIdAndName entries, a
 * vector of GArenaRank entries and localsid. Both vectors are made in the constructor and reused,
 * and unmarshal fills them in place. Marshal and unmarshal visit the six fields in the same order,
 * and Clone takes each vector's own Clone result.
 */
using System;

namespace LANRAREL
{
	// C->P
	public class ArenaFinishRankNotify : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 9031;
		public long roleid;
		public int serverid;
		public int arenaid;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleIdAndName> challenge_roles;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GArenaRank> ranks;
		public uint localsid;
		public ArenaFinishRankNotify() : base(9031, 1024, 1)
		{
			roleid = 0L;
			serverid = 0;
			arenaid = 0;
			challenge_roles = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleIdAndName>();
			ranks = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GArenaRank>();
			localsid = 0; 
		}

		public override System.Object Clone() 
		{
			ArenaFinishRankNotify o = new ArenaFinishRankNotify();
			o.roleid = roleid;
			o.serverid = serverid;
			o.arenaid = arenaid;
			o.challenge_roles = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleIdAndName>)challenge_roles.Clone();
			o.ranks = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GArenaRank>)ranks.Clone();
			o.localsid = localsid;
			return o;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) 
		{
			os.marshal(roleid);
			os.marshal(serverid);
			os.marshal(arenaid);
			os.marshal(challenge_roles);
			os.marshal(ranks);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) 
		{
			roleid = os.unmarshal_long();
			serverid = os.unmarshal_int();
			arenaid = os.unmarshal_int();
			// challenge_roles must be read before ranks, in the order marshal writes them;
			// swapping the two would misparse both vectors and the trailing localsid.
			os.unmarshal(challenge_roles);
			os.unmarshal(ranks);
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
