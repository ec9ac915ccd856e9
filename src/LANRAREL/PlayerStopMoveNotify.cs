/*
 * Command of type 1012 whose whole payload is one StopMoveInfo. marshal and unmarshal hand that
 * object to the stream, and Clone clones it.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class PlayerStopMoveNotify : Command
{
	public const int COMMAND_TYPE = 1012;
	public StopMoveInfo	info = new StopMoveInfo();

	public override object Clone()
	{	
		PlayerStopMoveNotify _PlayerStopMoveNotify = new PlayerStopMoveNotify();
		// Clones info rather than sharing the reference with the source message.
		_PlayerStopMoveNotify.info = (StopMoveInfo)this.info.Clone();
		return _PlayerStopMoveNotify;
	}

	public PlayerStopMoveNotify() : base(1012)
	{
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.info);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		os.unmarshal(this.info);
		return os;
	}
}

}
