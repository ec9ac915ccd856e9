/*
 * Encodes a black-shop sell request as protocol type 9202. The session id comes first, then the
 * role id, a client_data int and a vector of GPair entries.
 */
namespace LANRAREL
{
	public class DecBlackShopSellItem : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 9202;
		public int localsid;
		public long roleid;
		public int client_data;
		public Common.RpcDataVector<Rpcdata.GPair> sell_items;

		public DecBlackShopSellItem() : base(PROTOCOL_TYPE, 10000, 1)
		{
			localsid = 0;
			roleid = 0;
			client_data = 0;
			sell_items = new Common.RpcDataVector<Rpcdata.GPair>();
		}

		public override object Clone()
		{
			return new DecBlackShopSellItem
			{
				localsid = localsid,
				roleid = roleid,
				client_data = client_data,
				sell_items = (Common.RpcDataVector<Rpcdata.GPair>)sell_items.Clone()
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(roleid);
			os.marshal(client_data);
			os.marshal(sell_items);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			localsid = os.unmarshal_int();
			roleid = os.unmarshal_long();
			client_data = os.unmarshal_int();
			// The vector is decoded into the existing sell_items instance, so sell_items must not
			// be null when unmarshal runs.
			os.unmarshal(sell_items);
			return os;
		}
	}
}
