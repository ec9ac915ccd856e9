/*
 * Notification of type 2035 with two ints, trial_time and trial_item, and the signed byte
 * just_open, written and read in that order. Clone copies all three values into a new instance.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class PlayerShopTrialNotify : Command
{
	public const int COMMAND_TYPE = 2035;
	public int	trial_time;
	public int	trial_item;
	/// <summary>
	/// Signed byte, range -128 to 127, set to 0 by the constructor.
	/// </summary>
	public sbyte	just_open;

	public override object Clone()
	{	
		PlayerShopTrialNotify _PlayerShopTrialNotify = new PlayerShopTrialNotify();
		_PlayerShopTrialNotify.trial_time = this.trial_time;
		_PlayerShopTrialNotify.trial_item = this.trial_item;
		_PlayerShopTrialNotify.just_open = this.just_open;
		return _PlayerShopTrialNotify;
	}

	public PlayerShopTrialNotify() : base(2035)
	{
		this.trial_time = 0;
		this.trial_item = 0;
		this.just_open = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.trial_time);
		os.marshal(this.trial_item);
		os.marshal(this.just_open);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.trial_time = os.unmarshal_int();
		this.trial_item = os.unmarshal_int();
		// Read as sbyte to mirror the sbyte overload marshal uses for just_open.
		this.just_open = os.unmarshal_sbyte();
		return os;
	}
}

}
