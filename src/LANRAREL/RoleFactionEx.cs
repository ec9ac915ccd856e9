/*
 * Protocol message that carries roleid and localsid, marshalled and unmarshalled in that order.
 */
using LANRAREL.Rpcdata;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class RoleFactionEx : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 4229;	// 协议类型
		
		public long roleid;
		public uint localsid;
		
		public RoleFactionEx() : base(4229, 128, 1)
		{
			roleid = 0L;
			localsid = 0u;
		}

		public override object Clone()
		{
			RoleFactionEx proto = new RoleFactionEx();
			proto.roleid = this.roleid;
			proto.localsid = this.localsid;
			return proto;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			// localsid is a uint here, unlike the int localsid in the other messages, so it is
			// read with unmarshal_uint to match how it is written.
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
