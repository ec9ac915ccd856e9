/*
 * Request of type 2019 carrying a single int vip_level, written by marshal and read back by
 * unmarshal. The constructor defaults it to 0.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class PlayerVIPAwardGet : Command
{
	public const int COMMAND_TYPE = 2019;
	public int	vip_level;

	public override object Clone()
	{	
		PlayerVIPAwardGet _PlayerVIPAwardGet = new PlayerVIPAwardGet();
		_PlayerVIPAwardGet.vip_level = this.vip_level;
		return _PlayerVIPAwardGet;
	}

	/// <summary>
	/// Passes the type code to Command. Keep it equal to COMMAND_TYPE.
	/// </summary>
	public PlayerVIPAwardGet() : base(2019)
	{
		this.vip_level = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.vip_level);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.vip_level = os.unmarshal_int();
		return os;
	}
}

}
