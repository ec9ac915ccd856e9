/*
 * Reply carrying retcode, roleid, serverid, localsid and an allmusic vector of Rpcdata.ArenaMusic,
 * as protocol 9040. The vector is written last, after the four scalar fields.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GetAllArenaMusic_Re : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 9040;
		public int retcode;
		public long roleid;
		public int serverid;
		public uint localsid;
		public RpcDataVector<Rpcdata.ArenaMusic> allmusic;
		
		public GetAllArenaMusic_Re() : base(9040, 2024, 1)
		{		
			retcode = 0;
			roleid = 0L;
			serverid = 0;
			localsid = 0u;
			// allmusic is created here because unmarshal passes this existing vector to the stream
			// to fill instead of assigning a new one, so it must not be null when unmarshal runs.
			allmusic = new RpcDataVector<Rpcdata.ArenaMusic>();
		}
		
		public override object Clone()
		{
			return new GetAllArenaMusic_Re(){retcode = retcode, roleid = roleid, serverid = serverid, localsid = localsid, allmusic = (RpcDataVector<Rpcdata.ArenaMusic>)allmusic.Clone()};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(serverid);
			os.marshal(localsid);
			os.marshal(allmusic);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			serverid = os.unmarshal_int();
			localsid = os.unmarshal_uint();
			// Unlike the scalar reads, the vector is handed to the stream to be filled, so nothing
			// is assigned to allmusic here.
			os.unmarshal(allmusic);
			return os;
		}
	}
}
