/*
 * Request naming a role whose received-flower statistics are wanted. It carries only roleid and
 * localsid, written as a long and then an int and read back in the same order.
 */
namespace LANRAREL
{
	/// <summary>
	/// 获取赠花统计信息
	/// </summary>
	public class GetFlowerReceivedInfos : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 359;

		public long roleid;
		public int localsid;

		public GetFlowerReceivedInfos() : base(359, 32, 1)
		{
			roleid = 0L;
			localsid = 0;
		}

		public override object Clone()
		{
			return new GetFlowerReceivedInfos{roleid = roleid, localsid = localsid};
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
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
