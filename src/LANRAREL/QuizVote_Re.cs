/*
 * Reply of type 4502 carrying an int retcode, a byte flag and an int vote_num. marshal writes them
 * in that order, and unmarshal reads them in the same order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class QuizVote_Re : Command
{
	public const int COMMAND_TYPE = 4502;
	public int	retcode;
	public byte	flag;
	public int	vote_num;

	public override object Clone()
	{	
		QuizVote_Re _QuizVote_Re = new QuizVote_Re();
		_QuizVote_Re.retcode = this.retcode;
		_QuizVote_Re.flag = this.flag;
		_QuizVote_Re.vote_num = this.vote_num;
		return _QuizVote_Re;
	}

	public QuizVote_Re() : base(4502)
	{
		this.retcode = 0;
		this.flag = 0;
		this.vote_num = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.retcode);
		os.marshal(this.flag);
		os.marshal(this.vote_num);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.retcode = os.unmarshal_int();
		// flag is an unsigned byte, range 0 to 255, read with unmarshal_byte to match marshal.
		this.flag = os.unmarshal_byte();
		this.vote_num = os.unmarshal_int();
		return os;
	}
}

}
