/*
 * Request for the ranking of queued friends. It has the same shape as GetLineFriendsInfo but is
 * bounded by rankstart and rankend instead of an index range. Fields go roleid, friend_playerids,
 * rankstart, rankend, localsid in both marshal and unmarshal.
 */
namespace LANRAREL
{
	/// <summary>
	/// 排队信息：玩家获取排队好友排名信息
	/// </summary>
	public class GetLineFriendsRank : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 9004;

		public long roleid;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LinePlayerID> friend_playerids;
		/// <summary>
		/// rankstart and rankend are plain ints sent as given, with no check that rankend is not
		/// below rankstart.
		/// </summary>
		public int rankstart;
		public int rankend;
		public int localsid;

		public GetLineFriendsRank() : base(9004, 10240, 1)
		{
			roleid = 0L;
			friend_playerids = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LinePlayerID>();
			rankstart = 0;
			rankend = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new GetLineFriendsRank{roleid = roleid, friend_playerids = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LinePlayerID>)friend_playerids.Clone(), rankstart = rankstart, rankend = rankend, localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(friend_playerids);
			os.marshal(rankstart);
			os.marshal(rankend);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			os.unmarshal(friend_playerids);
			rankstart = os.unmarshal_int();
			rankend = os.unmarshal_int();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
