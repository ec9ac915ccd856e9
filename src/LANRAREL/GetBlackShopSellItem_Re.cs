/*
 * Reply with localsid, retcode, roleid and a vector of Rpcdata.GPair named sell_items, as protocol
 * 9201. It keeps the request's localsid-first order and puts the vector last.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GetBlackShopSellItem_Re : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 9201;
		public int localsid;
		public int retcode;
		public long roleid;
		public RpcDataVector<Rpcdata.GPair> sell_items;
		
		public GetBlackShopSellItem_Re() : base(9201, 10000, 1)
		{		
			localsid = 0;
			retcode = 0;
			roleid = 0L;
			// sell_items exists from construction because unmarshal fills it in place rather than
			// replacing it.
			sell_items = new RpcDataVector<Rpcdata.GPair>();
		}
		
		public override object Clone()
		{
			// sell_items goes through its own Clone with a cast back to the vector type; the
			// scalar fields are copied by assignment.
			return new GetBlackShopSellItem_Re(){localsid = localsid, retcode = retcode, roleid = roleid, sell_items = (RpcDataVector<Rpcdata.GPair>)sell_items.Clone()};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(sell_items);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			localsid = os.unmarshal_int();
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			os.unmarshal(sell_items);
			return os;
		}
	}
}
