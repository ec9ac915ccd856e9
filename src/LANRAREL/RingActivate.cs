/*
 * Command of type 3108 carrying one short active_level, written by marshal and read back by
 * unmarshal. The constructor defaults it to 0.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class RingActivate : Command
{
	public const int COMMAND_TYPE = 3108;
	public short	active_level;

	public override object Clone()
	{	
		RingActivate _RingActivate = new RingActivate();
		_RingActivate.active_level = this.active_level;
		return _RingActivate;
	}

	public RingActivate() : base(3108)
	{
		this.active_level = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.active_level);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// Read as short, range -32768 to 32767, to match the short overload marshal uses.
		this.active_level = os.unmarshal_short();
		return os;
	}
}

}
