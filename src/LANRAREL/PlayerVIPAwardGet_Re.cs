/*
 * Reply of type 2020 holding three ints, retcode, vip_level and gift_id, serialized in that order.
 * unmarshal_int takes no field name, so values are matched purely by their position in the stream.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class PlayerVIPAwardGet_Re : Command
{
	public const int COMMAND_TYPE = 2020;
	public int	retcode;
	public int	vip_level;
	public int	gift_id;

	public override object Clone()
	{	
		PlayerVIPAwardGet_Re _PlayerVIPAwardGet_Re = new PlayerVIPAwardGet_Re();
		_PlayerVIPAwardGet_Re.retcode = this.retcode;
		_PlayerVIPAwardGet_Re.vip_level = this.vip_level;
		_PlayerVIPAwardGet_Re.gift_id = this.gift_id;
		return _PlayerVIPAwardGet_Re;
	}

	public PlayerVIPAwardGet_Re() : base(2020)
	{
		this.retcode = 0;
		this.vip_level = 0;
		this.gift_id = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.retcode);
		os.marshal(this.vip_level);
		os.marshal(this.gift_id);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// All three are ints, so swapping two reads would not fail. It would silently assign
		// values to the wrong fields.
		this.retcode = os.unmarshal_int();
		this.vip_level = os.unmarshal_int();
		this.gift_id = os.unmarshal_int();
		return os;
	}
}

}
