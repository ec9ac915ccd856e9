/*
 * Request of type 3703 carrying one int cash, written by marshal and read back by unmarshal. The
 * constructor defaults it to 0.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class RecommendRetriveInvationRewardCash : Command
{
	public const int COMMAND_TYPE = 3703;
	public int	cash;

	public override object Clone()
	{	
		RecommendRetriveInvationRewardCash _RecommendRetriveInvationRewardCash = new RecommendRetriveInvationRewardCash();
		_RecommendRetriveInvationRewardCash.cash = this.cash;
		return _RecommendRetriveInvationRewardCash;
	}

	public RecommendRetriveInvationRewardCash() : base(3703)
	{
		this.cash = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.cash);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// Read as int to match marshal. An int holds values up to 2147483647.
		this.cash = os.unmarshal_int();
		return os;
	}
}

}
