/*
 * Returns a vector of Rpcdata.GContactListMemberInfo and localsid as protocol 332, with the vector
 * first, in the same shape as GetBlackList_Re.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GetContactList_Re : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 332;
		public RpcDataVector<Rpcdata.GContactListMemberInfo> contactlist;
		public uint localsid;
		
		public GetContactList_Re() : base(332, 409600, 1)
		{		
			contactlist = new RpcDataVector<Rpcdata.GContactListMemberInfo>();
			localsid = 0u;
		}
		
		public override object Clone()
		{
			return new GetContactList_Re(){contactlist = (RpcDataVector<Rpcdata.GContactListMemberInfo>)contactlist.Clone(), localsid = localsid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(contactlist);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// contactlist is filled in place, so it must hold a vector and not null when unmarshal
			// runs; the constructor sees to that unless the field is reassigned.
			os.unmarshal(contactlist);
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
