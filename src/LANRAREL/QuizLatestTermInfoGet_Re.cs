/*
 * Reply of type 4509 with an int retcode, a nested CQuizCommonInfo term_info and an int
 * lucky_point, serialized in that order. Clone clones term_info rather than sharing it.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class QuizLatestTermInfoGet_Re : Command
{
	public const int COMMAND_TYPE = 4509;
	public int	retcode;
	public CQuizCommonInfo	term_info = new CQuizCommonInfo();
	public int	lucky_point;

	public override object Clone()
	{	
		QuizLatestTermInfoGet_Re _QuizLatestTermInfoGet_Re = new QuizLatestTermInfoGet_Re();
		_QuizLatestTermInfoGet_Re.retcode = this.retcode;
		_QuizLatestTermInfoGet_Re.term_info = (CQuizCommonInfo)this.term_info.Clone();
		_QuizLatestTermInfoGet_Re.lucky_point = this.lucky_point;
		return _QuizLatestTermInfoGet_Re;
	}

	public QuizLatestTermInfoGet_Re() : base(4509)
	{
		this.retcode = 0;
		this.lucky_point = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.retcode);
		os.marshal(this.term_info);
		os.marshal(this.lucky_point);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.retcode = os.unmarshal_int();
		// Reads into the existing term_info. Because it sits between two ints, its own encoding
		// must consume exactly what its marshal wrote, or lucky_point will be read from the wrong
		// position.
		os.unmarshal(this.term_info);
		this.lucky_point = os.unmarshal_int();
		return os;
	}
}

}
