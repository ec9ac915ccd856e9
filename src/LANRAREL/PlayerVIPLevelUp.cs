/*
 * Message of type 2013 with a long roleid and an int level, serialized in that order. Clone copies
 * both, and the constructor zeroes them.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class PlayerVIPLevelUp : Command
{
	public const int COMMAND_TYPE = 2013;
	public long	roleid;
	public int	level;

	public override object Clone()
	{	
		PlayerVIPLevelUp _PlayerVIPLevelUp = new PlayerVIPLevelUp();
		_PlayerVIPLevelUp.roleid = this.roleid;
		_PlayerVIPLevelUp.level = this.level;
		return _PlayerVIPLevelUp;
	}

	public PlayerVIPLevelUp() : base(2013)
	{
		this.roleid = 0L;
		this.level = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.roleid);
		os.marshal(this.level);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// roleid is read as long and level as int, matching the overloads marshal chooses for
		// those field types.
		this.roleid = os.unmarshal_long();
		this.level = os.unmarshal_int();
		return os;
	}
}

}
