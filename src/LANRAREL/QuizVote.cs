/*
 * Request of type 4501 with an int term_id, a byte flag and an int vote_num. marshal writes them
 * in that order, and unmarshal reads them back in the same order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class QuizVote : Command
{
	public const int COMMAND_TYPE = 4501;
	public int	term_id;
	public byte	flag;
	public int	vote_num;

	public override object Clone()
	{	
		QuizVote _QuizVote = new QuizVote();
		_QuizVote.term_id = this.term_id;
		_QuizVote.flag = this.flag;
		_QuizVote.vote_num = this.vote_num;
		return _QuizVote;
	}

	public QuizVote() : base(4501)
	{
		// Defaults to -1, as in the quiz replies. The field is an int here, so marshal uses the
		// int overload for it rather than the short one.
		this.term_id = -1;
		this.flag = 0;
		this.vote_num = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.term_id);
		os.marshal(this.flag);
		os.marshal(this.vote_num);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.term_id = os.unmarshal_int();
		this.flag = os.unmarshal_byte();
		this.vote_num = os.unmarshal_int();
		return os;
	}
}

}
