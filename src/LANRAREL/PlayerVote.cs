/*
 * Command of type 1067 carrying one long, voteto, which marshal writes and unmarshal reads back.
 * The constructor defaults it to 0L.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class PlayerVote : Command
{
	public const int COMMAND_TYPE = 1067;
	public long	voteto;

	public override object Clone()
	{	
		PlayerVote _PlayerVote = new PlayerVote();
		_PlayerVote.voteto = this.voteto;
		return _PlayerVote;
	}

	public PlayerVote() : base(1067)
	{
		this.voteto = 0L;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.voteto);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// unmarshal_long mirrors the long overload used in marshal.
		this.voteto = os.unmarshal_long();
		return os;
	}
}

}
