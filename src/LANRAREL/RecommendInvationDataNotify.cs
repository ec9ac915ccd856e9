/*
 * Notification of type 3707 whose payload is one GRoleRecommend, the same nested type the 3706
 * reply carries. marshal and unmarshal delegate it to the stream.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class RecommendInvationDataNotify : Command
{
	public const int COMMAND_TYPE = 3707;
	public GRoleRecommend	recommend_data = new GRoleRecommend();

	public override object Clone()
	{	
		RecommendInvationDataNotify _RecommendInvationDataNotify = new RecommendInvationDataNotify();
		// Clones recommend_data rather than copying the reference into the new message.
		_RecommendInvationDataNotify.recommend_data = (GRoleRecommend)this.recommend_data.Clone();
		return _RecommendInvationDataNotify;
	}

	public RecommendInvationDataNotify() : base(3707)
	{
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.recommend_data);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		os.unmarshal(this.recommend_data);
		return os;
	}
}

}
