/*
 * Requests the black shop sell items for roleid as protocol 9200. localsid comes first in the
 * layout, then roleid.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GetBlackShopSellItem : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 9200;
		public int localsid;
		public long roleid;
		
		public GetBlackShopSellItem() : base(9200, 10000, 1)
		{		
			localsid = 0;
			roleid = 0L;
		}
		
		public override object Clone()
		{
			return new GetBlackShopSellItem(){localsid = localsid, roleid = roleid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(roleid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// The int localsid is read before the long roleid to mirror marshal; swapping the two
			// reads would misalign both values.
			localsid = os.unmarshal_int();
			roleid = os.unmarshal_long();
			return os;
		}
	}
}
