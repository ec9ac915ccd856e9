/*
 * Request of type 3115 with no payload. marshal and unmarshal leave the stream untouched, and
 * Clone returns a new empty instance.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class RingAbandon : Command
{
	public const int COMMAND_TYPE = 3115;

	public override object Clone()
	{	
		RingAbandon _RingAbandon = new RingAbandon();
		return _RingAbandon;
	}

	/// <summary>
	/// Keep equal to COMMAND_TYPE.
	/// </summary>
	public RingAbandon() : base(3115)
	{
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		return os;
	}
}

}
