/*
 * Holds two Octets byte buffers, identity and response, as Protocol type 3. marshal writes them in
 * that order, and unmarshal reads them back in the same order.
 */
using LANRAREL.Rpcdata;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class Response : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 3;	// 协议类型
		
		public LANRAREL.Common.Octets identity;
		public LANRAREL.Common.Octets response;
		
		public Response() : base(3, 150, 101)
		{
			identity = new LANRAREL.Common.Octets();
			response = new LANRAREL.Common.Octets();
		}

		public override object Clone()
		{
			Response proto = new Response();
			proto.identity = (LANRAREL.Common.Octets)this.identity.Clone();
			proto.response = (LANRAREL.Common.Octets)this.response.Clone();
			return proto;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(identity);
			os.marshal(response);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// Each read assigns the returned Octets to its field. This replaces the buffer made in
			// the constructor instead of decoding into it, as the vector and ChatMsg fields do
			// elsewhere.
			identity = os.unmarshal_Octets();
			response = os.unmarshal_Octets();
			return os;
		}
	}
}
