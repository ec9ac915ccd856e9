/*
 * Request of type 3701 with no payload. marshal and unmarshal return the stream unchanged, so the
 * type code carries the whole request.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class RecommendGetInvationCode : Command
{
	public const int COMMAND_TYPE = 3701;

	public override object Clone()
	{	
		// There are no fields to copy, so Clone just builds a new instance.
		RecommendGetInvationCode _RecommendGetInvationCode = new RecommendGetInvationCode();
		return _RecommendGetInvationCode;
	}

	public RecommendGetInvationCode() : base(3701)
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
