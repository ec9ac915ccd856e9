/*
 * Request naming target_roleid, the role whose lover share is asked for, plus localsid. The long
 * id is written before the int localsid and read back in the same order.
 */
namespace LANRAREL
{
	public class GetLoverShare : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 4504;
		
		public long target_roleid;
		public int localsid;

		public GetLoverShare() : base(4504, 32, 1)
		{
			target_roleid = 0L;
			localsid = 0;
		}

		public override object Clone()
		{
			return new GetLoverShare{target_roleid = target_roleid, localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(target_roleid);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			target_roleid = os.unmarshal_long();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
