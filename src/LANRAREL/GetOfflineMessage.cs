/*
 * Request for the offline messages of the role in roleid, sent with an unsigned localsid. marshal
 * writes roleid and then localsid, and unmarshal reads them back as a long and a uint.
 */
namespace LANRAREL
{
	/// <summary>
	/// 获取离线消息
	/// </summary>
	public class GetOfflineMessage : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 158;

		public long roleid; /* 当前玩家 */
		public uint localsid;

		public GetOfflineMessage() : base(158, 64, 1)
		{
			roleid = 0L;
			localsid = 0u;
		}

		public override object Clone()
		{
			return new GetOfflineMessage{roleid = roleid, localsid = localsid};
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
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
