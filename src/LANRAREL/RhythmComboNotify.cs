/*
 * Notification of type 1064 with a long roleid and an int combo. marshal serializes them in that
 * order, and unmarshal reads them back in the same order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class RhythmComboNotify : Command
{
	public const int COMMAND_TYPE = 1064;
	public long	roleid;
	public int	combo;

	public override object Clone()
	{	
		RhythmComboNotify _RhythmComboNotify = new RhythmComboNotify();
		_RhythmComboNotify.roleid = this.roleid;
		_RhythmComboNotify.combo = this.combo;
		return _RhythmComboNotify;
	}

	/// <summary>
	/// Passes the type code to Command. Keep it equal to COMMAND_TYPE.
	/// </summary>
	public RhythmComboNotify() : base(1064)
	{
		this.roleid = 0L;
		this.combo = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.roleid);
		os.marshal(this.combo);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.roleid = os.unmarshal_long();
		this.combo = os.unmarshal_int();
		return os;
	}
}

}
