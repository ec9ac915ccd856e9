/*
 * Reply to GetOnlineFriendsBasicInfo with retcode, roleid, a FriendBasicInfo vector and localsid,
 * marshalled and unmarshalled in that order. player_basic_info_vec is created in the constructor
 * because unmarshal reads into it in place, and Clone gives the copy the result of that vector's
 * Clone.
 */
namespace LANRAREL
{
	/// <summary>
	/// 获取好友基本信息返回
	/// </summary>
	public class GetOnlineFriendsBasicInfo_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 336;
		
		public int retcode;
		public long roleid; /* 角色id */
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.FriendBasicInfo> player_basic_info_vec;
		public int localsid;

		public GetOnlineFriendsBasicInfo_Re() : base(336, 1048576, 1)
		{
			retcode = 0;
			roleid = 0L;
			player_basic_info_vec = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.FriendBasicInfo>();
			localsid = 0;
		}

		public override object Clone()
		{
			return new GetOnlineFriendsBasicInfo_Re{retcode = retcode, roleid = roleid, player_basic_info_vec = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.FriendBasicInfo>)player_basic_info_vec.Clone(), localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(player_basic_info_vec);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			os.unmarshal(player_basic_info_vec);
			// localsid is read last, after the whole vector, so its value is correct only if the
			// vector read consumes exactly the bytes marshal wrote for it.
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
