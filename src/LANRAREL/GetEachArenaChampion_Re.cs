/*
 * Reply carrying retcode, roleid, serverid, localsid and a champions vector of
 * Rpcdata.ArenaChampion, as protocol 9038. It has the same shape as GetAllArenaMusic_Re, with the
 * vector written last.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GetEachArenaChampion_Re : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 9038;
		public int retcode;
		public long roleid;
		public int serverid;
		public uint localsid;
		public RpcDataVector<Rpcdata.ArenaChampion> champions;
		
		public GetEachArenaChampion_Re() : base(9038, 2024, 1)
		{		
			retcode = 0;
			roleid = 0L;
			serverid = 0;
			localsid = 0u;
			// champions is created up front because unmarshal hands this instance to the stream to
			// fill rather than assigning a result.
			champions = new RpcDataVector<Rpcdata.ArenaChampion>();
		}
		
		public override object Clone()
		{
			return new GetEachArenaChampion_Re(){retcode = retcode, roleid = roleid, serverid = serverid, localsid = localsid, champions = (RpcDataVector<Rpcdata.ArenaChampion>)champions.Clone()};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(serverid);
			os.marshal(localsid);
			os.marshal(champions);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			serverid = os.unmarshal_int();
			localsid = os.unmarshal_uint();
			// The vector read comes last to mirror marshal; any field added after it must be added
			// at the same place in both methods.
			os.unmarshal(champions);
			return os;
		}
	}
}
