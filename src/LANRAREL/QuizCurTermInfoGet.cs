/*
 * Request of type 4506 with no payload. marshal and unmarshal return the stream untouched, so the
 * type code alone identifies the message.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class QuizCurTermInfoGet : Command
{
	public const int COMMAND_TYPE = 4506;

	public override object Clone()
	{	
		// There are no fields to copy.
		QuizCurTermInfoGet _QuizCurTermInfoGet = new QuizCurTermInfoGet();
		return _QuizCurTermInfoGet;
	}

	public QuizCurTermInfoGet() : base(4506)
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
