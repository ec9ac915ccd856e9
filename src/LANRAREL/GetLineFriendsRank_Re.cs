/*
 * Reply carrying the ranking of queued friends: retcode, roleid, the caller's own self_rank, a
 * LineFriendRank vector, the echoed rankstart and rankend, and localsid. self_rank is written
 * before the vector and the rank bounds after it. unmarshal must follow exactly that order, or
 * every later value shifts.
 */
namespace LANRAREL
{
	/// <summary>
	/// 排队信息：玩家获取排队好友排名信息返回
	/// </summary>
	public class GetLineFriendsRank_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 9005;

		public int retcode;
		public long roleid;
		public int self_rank;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LineFriendRank> line_friends_rank;
		public int rankstart;
		public int rankend;
		public int localsid;

		public GetLineFriendsRank_Re() : base(9005, 10240, 1)
		{
			retcode = 0;
			roleid = 0L;
			self_rank = 0;
			line_friends_rank = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LineFriendRank>();
			rankstart = 0;
			rankend = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			// Clone copies the scalars by value and gives the copy the vector returned by
			// line_friends_rank.Clone.
			return new GetLineFriendsRank_Re{retcode = retcode, roleid = roleid, self_rank = self_rank, line_friends_rank = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LineFriendRank>)line_friends_rank.Clone(), rankstart = rankstart, rankend = rankend, localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(self_rank);
			os.marshal(line_friends_rank);
			os.marshal(rankstart);
			os.marshal(rankend);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			self_rank = os.unmarshal_int();
			os.unmarshal(line_friends_rank);
			rankstart = os.unmarshal_int();
			rankend = os.unmarshal_int();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
