/*
 * Describes one arena ranking row with a role id, role name, rank, score and gender, serialized in
 * that order.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class GArenaRank : MarshalData
{
	public long roleid; // 角色ID
	public LANRAREL.Common.Octets rolename; // 角色名称
	public int rank; // 排名
	public int score; // 积分
	/// <summary>
	/// gender comes last on the stream, after the two ints, and is read with unmarshal_sbyte.
	/// </summary>
	public sbyte gender; // 角色性别

	public GArenaRank()
	{
		roleid = 0L;
		rolename = new LANRAREL.Common.Octets();
		rank = 0;
		score = 0;
		gender = 0;
	}

	public override object Clone()
	{
		// Clone calls Clone on rolename and copies the other four fields directly.
		return new GArenaRank()
		{
			roleid = this.roleid,
			rolename = (LANRAREL.Common.Octets)this.rolename.Clone(),
			rank = this.rank,
			score = this.score,
			gender = this.gender
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.roleid);
		os.marshal(this.rolename);
		os.marshal(this.rank);
		os.marshal(this.score);
		os.marshal(this.gender);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.roleid = os.unmarshal_long();
		this.rolename = os.unmarshal_Octets();
		this.rank = os.unmarshal_int();
		this.score = os.unmarshal_int();
		this.gender = os.unmarshal_sbyte();
		return os;
	}
}

}
