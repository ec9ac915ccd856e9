/*
 * Notification of type 2015 carrying vip_level and gift_id as two ints, marshalled and
 * unmarshalled in that order. Clone copies both into a new instance.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class PlayerVIPDailyAwardNotify : Command
{
	public const int COMMAND_TYPE = 2015;
	public int	vip_level;
	public int	gift_id;

	public override object Clone()
	{	
		PlayerVIPDailyAwardNotify _PlayerVIPDailyAwardNotify = new PlayerVIPDailyAwardNotify();
		_PlayerVIPDailyAwardNotify.vip_level = this.vip_level;
		_PlayerVIPDailyAwardNotify.gift_id = this.gift_id;
		return _PlayerVIPDailyAwardNotify;
	}

	public PlayerVIPDailyAwardNotify() : base(2015)
	{
		this.vip_level = 0;
		this.gift_id = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.vip_level);
		os.marshal(this.gift_id);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// Both fields are ints, so a reversed read order would not fail. It would swap the level
		// and the gift id silently.
		this.vip_level = os.unmarshal_int();
		this.gift_id = os.unmarshal_int();
		return os;
	}
}

}
