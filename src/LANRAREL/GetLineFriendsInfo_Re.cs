/*
 * Reply to the queue-friends request, holding retcode, roleid, a LineFriendInfo vector, the
 * rangestart and rangeend values, and then localsid. The range fields follow the vector on the
 * wire, so reading them correctly depends on the vector read consuming exactly its own bytes.
 * marshal and unmarshal keep the same order.
 */
namespace LANRAREL
{
	/// <summary>
	/// 排队信息：玩家获取排队好友信息返回
	/// </summary>
	public class GetLineFriendsInfo_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 9001;

		public int retcode;
		public long roleid;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LineFriendInfo> line_friends_info;
		public int rangestart;
		public int rangeend;
		public int localsid;

		public GetLineFriendsInfo_Re() : base(9001, 10240, 1)
		{
			retcode = 0;
			roleid = 0L;
			line_friends_info = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LineFriendInfo>();
			rangestart = 0;
			rangeend = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			// The vector is duplicated through its Clone, while the scalars are copied by value.
			return new GetLineFriendsInfo_Re{retcode = retcode, roleid = roleid, line_friends_info = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LineFriendInfo>)line_friends_info.Clone(), rangestart = rangestart, rangeend = rangeend, localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(line_friends_info);
			os.marshal(rangestart);
			os.marshal(rangeend);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			os.unmarshal(line_friends_info);
			rangestart = os.unmarshal_int();
			rangeend = os.unmarshal_int();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
