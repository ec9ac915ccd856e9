/*
 * Request for the online basic info of the roles listed in dance_together_roleids, sent with the
 * asking roleid and localsid. The id list is a LongVector written between the two scalars and read
 * back into the existing instance. Clone gives the copy the vector returned by LongVector.Clone.
 */
namespace LANRAREL
{
	/// <summary>
	/// 获取比翼双飞角色的基本在线信息
	/// 未在线角色返回的信息中，roleid有效，其他信息无效。
	/// </summary>
	public class GetOnlineDanceTogetherRolesBasicInfo : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 353;
		
		public long roleid;
		public LANRAREL.Common.LongVector dance_together_roleids; /* 比翼双飞的角色ID列表 */
		public int localsid;

		public GetOnlineDanceTogetherRolesBasicInfo() : base(353, 102400, 1)
		{
			roleid = 0L;
			dance_together_roleids = new LANRAREL.Common.LongVector();
			localsid = 0;
		}

		public override object Clone()
		{
			return new GetOnlineDanceTogetherRolesBasicInfo{roleid = roleid, dance_together_roleids = (LANRAREL.Common.LongVector)dance_together_roleids.Clone(), localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(dance_together_roleids);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			os.unmarshal(dance_together_roleids);
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
