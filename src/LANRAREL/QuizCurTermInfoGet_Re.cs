/*
 * Reply of type 4507 holding an int retcode, a short term_id and four ints. marshal writes them in
 * declaration order, and unmarshal reads them back with width-matched calls: short for term_id and
 * int for the rest.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class QuizCurTermInfoGet_Re : Command
{
	public const int COMMAND_TYPE = 4507;
	public int	retcode;
	public short	term_id;
	public int	buy_end_time;
	public int	finish_time;
	public int	mine_primary_votes;
	public int	mine_second_votes;

	public override object Clone()
	{	
		QuizCurTermInfoGet_Re _QuizCurTermInfoGet_Re = new QuizCurTermInfoGet_Re();
		_QuizCurTermInfoGet_Re.retcode = this.retcode;
		_QuizCurTermInfoGet_Re.term_id = this.term_id;
		_QuizCurTermInfoGet_Re.buy_end_time = this.buy_end_time;
		_QuizCurTermInfoGet_Re.finish_time = this.finish_time;
		_QuizCurTermInfoGet_Re.mine_primary_votes = this.mine_primary_votes;
		_QuizCurTermInfoGet_Re.mine_second_votes = this.mine_second_votes;
		return _QuizCurTermInfoGet_Re;
	}

	public QuizCurTermInfoGet_Re() : base(4507)
	{
		this.retcode = 0;
		// term_id starts at -1 rather than 0. A reply built but never unmarshalled carries -1
		// until unmarshal overwrites it.
		this.term_id = -1;
		this.buy_end_time = 0;
		this.finish_time = 0;
		this.mine_primary_votes = 0;
		this.mine_second_votes = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.retcode);
		os.marshal(this.term_id);
		os.marshal(this.buy_end_time);
		os.marshal(this.finish_time);
		os.marshal(this.mine_primary_votes);
		os.marshal(this.mine_second_votes);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.retcode = os.unmarshal_int();
		// term_id must be read with unmarshal_short. Any other width would misalign the four ints
		// after it.
		this.term_id = os.unmarshal_short();
		this.buy_end_time = os.unmarshal_int();
		this.finish_time = os.unmarshal_int();
		this.mine_primary_votes = os.unmarshal_int();
		this.mine_second_votes = os.unmarshal_int();
		return os;
	}
}

}
