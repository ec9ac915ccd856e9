/*
 * Request for queue information about friends. It carries the asking roleid, a vector of
 * LinePlayerID values naming the friends, a rangestart and rangeend pair, and localsid. marshal
 * writes these in that order, and unmarshal reads them back the same way, filling friend_playerids
 * in place.
 */
namespace LANRAREL
{
	/// <summary>
	/// 排队信息：玩家获取排队好友信息
	/// </summary>
	public class GetLineFriendsInfo : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 9000;

		public long roleid;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LinePlayerID> friend_playerids;
		/// <summary>
		/// The range bounds are plain ints copied to and from the stream without any check, so an
		/// end below the start passes through unchanged.
		/// </summary>
		public int rangestart;
		public int rangeend;
		public int localsid;

		public GetLineFriendsInfo() : base(9000, 10240, 1)
		{
			roleid = 0L;
			friend_playerids = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LinePlayerID>();
			rangestart = 0;
			rangeend = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new GetLineFriendsInfo{roleid = roleid, friend_playerids = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LinePlayerID>)friend_playerids.Clone(), rangestart = rangestart, rangeend = rangeend, localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(friend_playerids);
			os.marshal(rangestart);
			os.marshal(rangeend);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			os.unmarshal(friend_playerids);
			rangestart = os.unmarshal_int();
			rangeend = os.unmarshal_int();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
