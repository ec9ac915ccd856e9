/*
 * Carries a friend's role id, level, VIP level and online flag. Clone copies them by value, and
 * they are serialized as long, int, int, sbyte in that order.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class FriendBasicInfo : MarshalData
{
	public long roleid; // 角色ID
	public int level; // 角色等级
	public int vip_level; // 角色VIP等级
	/// <summary>
	/// online is a signed byte. Only the values 1 and 0 are named, and nothing here rejects other
	/// values.
	/// </summary>
	public sbyte online; // 角色是否在线：1是0否

	public FriendBasicInfo()
	{
		roleid = 0L;
		level = 0;
		vip_level = 0;
		online = 0;
	}

	public override object Clone()
	{
		return new FriendBasicInfo()
		{
			roleid = this.roleid,
			level = this.level,
			vip_level = this.vip_level,
			online = this.online
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.roleid);
		os.marshal(this.level);
		os.marshal(this.vip_level);
		os.marshal(this.online);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.roleid = os.unmarshal_long();
		this.level = os.unmarshal_int();
		this.vip_level = os.unmarshal_int();
		this.online = os.unmarshal_sbyte();
		return os;
	}
}

}
