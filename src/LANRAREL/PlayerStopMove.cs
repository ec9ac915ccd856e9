/*
 * Command of type 1011 that wraps a StopMoveInfo plus a ushort stamp and a signed byte dest.
 * marshal emits info first, then stamp, then dest, and unmarshal consumes them in the same order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class PlayerStopMove : Command
{
	public const int COMMAND_TYPE = 1011;
	public StopMoveInfo	info = new StopMoveInfo();
	public ushort	stamp;
	public sbyte	dest;

	public override object Clone()
	{	
		PlayerStopMove _PlayerStopMove = new PlayerStopMove();
		_PlayerStopMove.info = (StopMoveInfo)this.info.Clone();
		_PlayerStopMove.stamp = this.stamp;
		_PlayerStopMove.dest = this.dest;
		return _PlayerStopMove;
	}

	public PlayerStopMove() : base(1011)
	{
		this.stamp = 0;
		this.dest = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.info);
		os.marshal(this.stamp);
		os.marshal(this.dest);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// Reads into the existing info object created at field initialization, so info must not be
		// null here.
		os.unmarshal(this.info);
		this.stamp = os.unmarshal_ushort();
		this.dest = os.unmarshal_sbyte();
		return os;
	}
}

}
