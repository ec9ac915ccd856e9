/*
 * Request of type 3705 with no fields. marshal adds nothing to the stream and unmarshal consumes
 * nothing, so only the type code distinguishes it.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class RecommendGetInvationData : Command
{
	public const int COMMAND_TYPE = 3705;

	public override object Clone()
	{	
		RecommendGetInvationData _RecommendGetInvationData = new RecommendGetInvationData();
		return _RecommendGetInvationData;
	}

	/// <summary>
	/// Literal must match COMMAND_TYPE.
	/// </summary>
	public RecommendGetInvationData() : base(3705)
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
