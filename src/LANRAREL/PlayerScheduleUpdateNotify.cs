/*
 * Carries a client id, a count and a one-byte flag under type 2041. They are serialized as int,
 * int, sbyte in that order by marshal and read back in the same order by unmarshal.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
/**
 * 现在的活跃度数值
 */
public class PlayerScheduleUpdateNotify : Command
{
	public const int COMMAND_TYPE = 2041;
	public int	client_id;
	public int	count;
	public sbyte	flag;

	public override object Clone()
	{	
		PlayerScheduleUpdateNotify _PlayerScheduleUpdateNotify = new PlayerScheduleUpdateNotify();
		_PlayerScheduleUpdateNotify.client_id = this.client_id;
		_PlayerScheduleUpdateNotify.count = this.count;
		_PlayerScheduleUpdateNotify.flag = this.flag;
		return _PlayerScheduleUpdateNotify;
	}

	public PlayerScheduleUpdateNotify() : base(2041)
	{
		this.client_id = 0;
		this.count = 0;
		this.flag = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.client_id);
		os.marshal(this.count);
		os.marshal(this.flag);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.client_id = os.unmarshal_int();
		this.count = os.unmarshal_int();
		// Read with unmarshal_sbyte to match the sbyte overload chosen in marshal. Any other width
		// would misalign the stream.
		this.flag = os.unmarshal_sbyte();
		return os;
	}
}

}
