/*
 * Holds a dance participant's role id, a gender byte, a team byte and an int seed. Clone copies
 * them by value, and both stream methods handle them in that order.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class DanceRoleInfo : MarshalData
{
	public long roleid;
	public byte gender;
	/// <summary>
	/// team is stored as a raw byte, so values other than the listed ones pass through unchecked.
	/// </summary>
	public byte team; // 0：没有队伍；1：红方；2，蓝方
	public int privateseed;

	public DanceRoleInfo()
	{
		roleid = 0L;
		gender = 0;
		team = 0;
		privateseed = 0;
	}

	public override object Clone()
	{
		return new DanceRoleInfo()
		{
			roleid = this.roleid,
			gender = this.gender,
			team = this.team,
			privateseed = this.privateseed
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.roleid);
		os.marshal(this.gender);
		os.marshal(this.team);
		os.marshal(this.privateseed);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.roleid = os.unmarshal_long();
		this.gender = os.unmarshal_byte();
		this.team = os.unmarshal_byte();
		this.privateseed = os.unmarshal_int();
		return os;
	}
}

}
