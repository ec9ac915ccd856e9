/*
 * Request of type 4503 with no fields. marshal writes nothing and unmarshal reads nothing, so only
 * the type code travels.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class QuizTermBriefInfoGet : Command
{
	public const int COMMAND_TYPE = 4503;

	public override object Clone()
	{	
		QuizTermBriefInfoGet _QuizTermBriefInfoGet = new QuizTermBriefInfoGet();
		return _QuizTermBriefInfoGet;
	}

	/// <summary>
	/// Keep this literal equal to COMMAND_TYPE.
	/// </summary>
	public QuizTermBriefInfoGet() : base(4503)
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
