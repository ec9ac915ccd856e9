/*
 * Reply of type 4504 with an int retcode, a short term_id and two int vote counts, written and
 * read in that order. Clone copies all four values.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class QuizTermBriefInfoGet_Re : Command
{
	public const int COMMAND_TYPE = 4504;
	public int	retcode;
	public short	term_id;
	public int	primary_votes;
	public int	second_votes;

	public override object Clone()
	{	
		QuizTermBriefInfoGet_Re _QuizTermBriefInfoGet_Re = new QuizTermBriefInfoGet_Re();
		_QuizTermBriefInfoGet_Re.retcode = this.retcode;
		_QuizTermBriefInfoGet_Re.term_id = this.term_id;
		_QuizTermBriefInfoGet_Re.primary_votes = this.primary_votes;
		_QuizTermBriefInfoGet_Re.second_votes = this.second_votes;
		return _QuizTermBriefInfoGet_Re;
	}

	public QuizTermBriefInfoGet_Re() : base(4504)
	{
		this.retcode = 0;
		// term_id defaults to -1, not 0, so an unfilled reply shows -1 until unmarshal replaces
		// it.
		this.term_id = -1;
		this.primary_votes = 0;
		this.second_votes = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.retcode);
		os.marshal(this.term_id);
		os.marshal(this.primary_votes);
		os.marshal(this.second_votes);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.retcode = os.unmarshal_int();
		// Read as short to mirror the short overload marshal picks for term_id. primary_votes and
		// second_votes follow as ints.
		this.term_id = os.unmarshal_short();
		this.primary_votes = os.unmarshal_int();
		this.second_votes = os.unmarshal_int();
		return os;
	}
}

}
