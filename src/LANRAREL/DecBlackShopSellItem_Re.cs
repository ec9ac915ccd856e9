/*
 * Answers the sell request as protocol type 9203 with the session id, a result code, the role id
 * and the same client_data int the request has. Unlike most replies here, localsid comes before
 * retcode, so a decoder written for the result-first layout would misread it.
 */
namespace LANRAREL
{
	public class DecBlackShopSellItem_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 9203;
		public int localsid;
		public int retcode;
		public long roleid;
		public int client_data;

		public DecBlackShopSellItem_Re() : base(PROTOCOL_TYPE, 10000, 1)
		{
			localsid = 0;
			retcode = 0;
			roleid = 0;
			client_data = 0;
		}

		public override object Clone()
		{
			return new DecBlackShopSellItem_Re
			{
				localsid = localsid,
				retcode = retcode,
				roleid = roleid,
				client_data = client_data
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(client_data);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			localsid = os.unmarshal_int();
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			client_data = os.unmarshal_int();
			return os;
		}
	}
}
