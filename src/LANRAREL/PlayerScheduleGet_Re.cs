/*
 * Reply message of type 2032 carrying a schid, a vector of ClientAchievement entries, a byte mask
 * and three ints. marshal writes the six fields in declaration order, and unmarshal reads them
 * back in the same order. The two methods and the peer must therefore agree field by field. Clone
 * builds a fresh instance and clones the vector.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class PlayerScheduleGet_Re : Command
{
	public const int COMMAND_TYPE = 2032;
	public int	schid;
	public RpcDataVector<ClientAchievement>	achievements = new RpcDataVector<ClientAchievement>();
	public byte	award_mask;
	public int	online_time;
	public int	online_eventid;
	public int	activity;

	public override object Clone()
	{	
		PlayerScheduleGet_Re _PlayerScheduleGet_Re = new PlayerScheduleGet_Re();
		_PlayerScheduleGet_Re.schid = this.schid;
		// Calls the vector's own Clone rather than copying the reference.
		_PlayerScheduleGet_Re.achievements = (RpcDataVector<ClientAchievement>)this.achievements.Clone();
		_PlayerScheduleGet_Re.award_mask = this.award_mask;
		_PlayerScheduleGet_Re.online_time = this.online_time;
		_PlayerScheduleGet_Re.online_eventid = this.online_eventid;
		_PlayerScheduleGet_Re.activity = this.activity;
		return _PlayerScheduleGet_Re;
	}

	public PlayerScheduleGet_Re() : base(2032)
	{
		this.schid = 0;
		this.award_mask = 0;
		this.online_time = 0;
		this.online_eventid = 0;
		this.activity = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.schid);
		os.marshal(this.achievements);
		os.marshal(this.award_mask);
		os.marshal(this.online_time);
		os.marshal(this.online_eventid);
		os.marshal(this.activity);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.schid = os.unmarshal_int();
		// Reads into the existing vector, so achievements must be non-null before unmarshal.
		// Moving this read after award_mask would shift every later field.
		os.unmarshal(this.achievements);
		this.award_mask = os.unmarshal_byte();
		this.online_time = os.unmarshal_int();
		this.online_eventid = os.unmarshal_int();
		this.activity = os.unmarshal_int();
		return os;
	}
}

}
