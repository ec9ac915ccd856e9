/*
 * Carries a role id and a response byte buffer as protocol type 200201, one below
 * DisconnectKeyExchange. The long is written before the buffer, and unmarshal reads them back in
 * that order.
 */
namespace LANRAREL
{
	public class DisconnectResponse : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 200201;
		public long roleid;
		public Common.Octets response;

		public DisconnectResponse() : base(PROTOCOL_TYPE, 150, 1)
		{
			roleid = 0;
			response = new Common.Octets();
		}

		public override object Clone()
		{
			return new DisconnectResponse
			{
				roleid = roleid,
				response = (Common.Octets)response.Clone()
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(response);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			response = os.unmarshal_Octets();
			return os;
		}
	}
}
