/*
 * Command of type 1065 with a long roleid and an int burstidx, written and read in that order.
 * Clone copies both values.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class RhythmBurst : Command
{
	public const int COMMAND_TYPE = 1065;
	public long	roleid;
	public int	burstidx;

	public override object Clone()
	{	
		RhythmBurst _RhythmBurst = new RhythmBurst();
		_RhythmBurst.roleid = this.roleid;
		_RhythmBurst.burstidx = this.burstidx;
		return _RhythmBurst;
	}

	public RhythmBurst() : base(1065)
	{
		this.roleid = 0L;
		this.burstidx = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.roleid);
		os.marshal(this.burstidx);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// roleid is read as long and burstidx as int, mirroring the overloads marshal uses.
		this.roleid = os.unmarshal_long();
		this.burstidx = os.unmarshal_int();
		return os;
	}
}

}
