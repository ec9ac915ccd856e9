/*
 * Reply of type 3116 whose only field is an int retcode. marshal writes it, unmarshal reads it
 * back, and the constructor defaults it to 0.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class RingAbandon_Re : Command
{
	public const int COMMAND_TYPE = 3116;
	public int	retcode;

	public override object Clone()
	{	
		RingAbandon_Re _RingAbandon_Re = new RingAbandon_Re();
		_RingAbandon_Re.retcode = this.retcode;
		return _RingAbandon_Re;
	}

	public RingAbandon_Re() : base(3116)
	{
		this.retcode = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.retcode);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// Read as int to match the int overload marshal uses.
		this.retcode = os.unmarshal_int();
		return os;
	}
}

}
