/*
 * Carries a nonce byte buffer and an unsigned max_id as protocol type 200202. Clone gives the copy
 * its own nonce via Octets.Clone, and unmarshal replaces nonce with a newly read buffer.
 */
namespace LANRAREL
{
	public class DisconnectKeyExchange : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 200202;
		public Common.Octets nonce;
		public uint max_id;

		public DisconnectKeyExchange() : base(PROTOCOL_TYPE, 32, 1)
		{
			nonce = new Common.Octets();
			max_id = 0;
		}

		public override object Clone()
		{
			return new DisconnectKeyExchange
			{
				nonce = (Common.Octets)nonce.Clone(),
				max_id = max_id
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(nonce);
			os.marshal(max_id);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			nonce = os.unmarshal_Octets();
			max_id = os.unmarshal_uint();
			return os;
		}
	}
}
