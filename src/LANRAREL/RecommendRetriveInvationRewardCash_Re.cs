/*
 * Reply of type 3704 with two ints, retcode then cash, serialized in that order. Clone copies both
 * into a new instance.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class RecommendRetriveInvationRewardCash_Re : Command
{
	public const int COMMAND_TYPE = 3704;
	public int	retcode;
	public int	cash;

	public override object Clone()
	{	
		RecommendRetriveInvationRewardCash_Re _RecommendRetriveInvationRewardCash_Re = new RecommendRetriveInvationRewardCash_Re();
		_RecommendRetriveInvationRewardCash_Re.retcode = this.retcode;
		_RecommendRetriveInvationRewardCash_Re.cash = this.cash;
		return _RecommendRetriveInvationRewardCash_Re;
	}

	public RecommendRetriveInvationRewardCash_Re() : base(3704)
	{
		this.retcode = 0;
		this.cash = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.retcode);
		os.marshal(this.cash);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// Both fields are ints, so reading them in the wrong order would not fail. It would swap
		// the return code and the cash amount.
		this.retcode = os.unmarshal_int();
		this.cash = os.unmarshal_int();
		return os;
	}
}

}
