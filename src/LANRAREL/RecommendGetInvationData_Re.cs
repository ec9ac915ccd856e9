/*
 * Reply of type 3706 carrying an int retcode and a nested GRoleRecommend. marshal writes retcode
 * first, then the nested object, and unmarshal reads them back in that order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class RecommendGetInvationData_Re : Command
{
	public const int COMMAND_TYPE = 3706;
	public int	retcode;
	public GRoleRecommend	recommend_data = new GRoleRecommend();

	public override object Clone()
	{	
		RecommendGetInvationData_Re _RecommendGetInvationData_Re = new RecommendGetInvationData_Re();
		_RecommendGetInvationData_Re.retcode = this.retcode;
		_RecommendGetInvationData_Re.recommend_data = (GRoleRecommend)this.recommend_data.Clone();
		return _RecommendGetInvationData_Re;
	}

	public RecommendGetInvationData_Re() : base(3706)
	{
		this.retcode = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.retcode);
		os.marshal(this.recommend_data);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.retcode = os.unmarshal_int();
		// Fills the existing recommend_data in place, so it must be non-null. The object's own
		// encoding decides how much of the stream it consumes.
		os.unmarshal(this.recommend_data);
		return os;
	}
}

}
