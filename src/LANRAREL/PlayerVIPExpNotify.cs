/*
 * Notification of type 2014 carrying two long values, exp_cash then exp_activity, written by
 * marshal and read back in that order by unmarshal.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class PlayerVIPExpNotify : Command
{
	public const int COMMAND_TYPE = 2014;
	/// <summary>
	/// Declared long, so the matching read in unmarshal is unmarshal_long. Changing the type here
	/// needs the same change there.
	/// </summary>
	public long	exp_cash;
	public long	exp_activity;

	public override object Clone()
	{	
		PlayerVIPExpNotify _PlayerVIPExpNotify = new PlayerVIPExpNotify();
		_PlayerVIPExpNotify.exp_cash = this.exp_cash;
		_PlayerVIPExpNotify.exp_activity = this.exp_activity;
		return _PlayerVIPExpNotify;
	}

	public PlayerVIPExpNotify() : base(2014)
	{
		this.exp_cash = 0L;
		this.exp_activity = 0L;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.exp_cash);
		os.marshal(this.exp_activity);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.exp_cash = os.unmarshal_long();
		this.exp_activity = os.unmarshal_long();
		return os;
	}
}

}
