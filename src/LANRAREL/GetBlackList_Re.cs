/*
 * Returns a vector of Rpcdata.GBlackListMemberInfo plus localsid as protocol 330; the vector comes
 * first on the wire, ahead of localsid.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GetBlackList_Re : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 330;
		public RpcDataVector<Rpcdata.GBlackListMemberInfo> blacklist;
		public uint localsid;
		
		public GetBlackList_Re() : base(330, 409600, 1)
		{		
			// The vector is made here because unmarshal passes this instance to the stream to fill
			// rather than assigning a new one.
			blacklist = new RpcDataVector<Rpcdata.GBlackListMemberInfo>();
			localsid = 0u;
		}
		
		public override object Clone()
		{
			return new GetBlackList_Re(){blacklist = (RpcDataVector<Rpcdata.GBlackListMemberInfo>)blacklist.Clone(), localsid = localsid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(blacklist);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(blacklist);
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
