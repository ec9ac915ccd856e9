/*
 * Reply holding the friend list, the signature bytes, a reserved byte, total and new fan counts,
 * and localsid. marshal and unmarshal share one field order. Clone gives the copy the vector and
 * byte buffer returned by their own Clone methods.
 */
namespace LANRAREL
{
	/// <summary>
	/// 角色的好友列表返回
	/// </summary>
	public class GetFriends_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 315;

		/* 请求者的好友列表 */
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GFriendInfo> friends;

		/* 个人签名 */
		public LANRAREL.Common.Octets signature;

		/* 保留，目前不用 */
		public sbyte reserved;

		/* 总粉丝数 */
		public int fans_count;

		/* 新粉丝数 */
		public int new_fans_count;

		/* 每次完整消息的交换 localsid 必须相同且唯一，由调用者本身负责管理，这个是为了兼容老的 client 的要求 */
		public uint localsid;

		public GetFriends_Re() : base(315, 819200, 1)
		{
			// friends must exist before unmarshal because it is filled in place. signature, in
			// contrast, is replaced by the new Octets that unmarshal_Octets returns.
			friends = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GFriendInfo>();
			signature = new LANRAREL.Common.Octets();
			reserved = 0;
			fans_count = 0;
			new_fans_count = 0;
			localsid = 0u;
		}


		public override object Clone()
		{
			return new GetFriends_Re
			{ friends = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GFriendInfo>)friends.Clone(), signature = (LANRAREL.Common.Octets)signature.Clone(), reserved = reserved, fans_count = fans_count, new_fans_count = new_fans_count, localsid = localsid};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(friends);
			os.marshal(signature);
			// reserved still takes one signed byte on the wire, so it must keep its slot; removing
			// it would make every later field read from the wrong offset.
			os.marshal(reserved);
			os.marshal(fans_count);
			os.marshal(new_fans_count);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(friends);
			signature = os.unmarshal_Octets();
			reserved = os.unmarshal_sbyte();
			fans_count = os.unmarshal_int();
			new_fans_count = os.unmarshal_int();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
