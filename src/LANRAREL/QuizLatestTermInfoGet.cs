/*
 * Request of type 4508 with no payload. marshal and unmarshal leave the stream as they receive it,
 * and Clone returns a new empty instance.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class QuizLatestTermInfoGet : Command
{
	public const int COMMAND_TYPE = 4508;

	public override object Clone()
	{	
		QuizLatestTermInfoGet _QuizLatestTermInfoGet = new QuizLatestTermInfoGet();
		return _QuizLatestTermInfoGet;
	}

	/// <summary>
	/// Type code must match COMMAND_TYPE.
	/// </summary>
	public QuizLatestTermInfoGet() : base(4508)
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
