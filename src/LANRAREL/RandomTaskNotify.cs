/*
 * Notification of type 1410 carrying one int taskid, written by marshal and read back by
 * unmarshal. The constructor defaults it to 0.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class RandomTaskNotify : Command
{
	public const int COMMAND_TYPE = 1410;
	public int	taskid;

	public override object Clone()
	{	
		RandomTaskNotify _RandomTaskNotify = new RandomTaskNotify();
		_RandomTaskNotify.taskid = this.taskid;
		return _RandomTaskNotify;
	}

	/// <summary>
	/// Passes the type code to Command. Keep it equal to COMMAND_TYPE.
	/// </summary>
	public RandomTaskNotify() : base(1410)
	{
		this.taskid = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.taskid);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.taskid = os.unmarshal_int();
		return os;
	}
}

}
