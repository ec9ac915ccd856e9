/*
 * Notification of type 4500 whose whole payload is one DQuizRoleInfo. marshal hands it to the
 * stream, and unmarshal fills it in place.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class QuizRoleInfoNotify : Command
{
	public const int COMMAND_TYPE = 4500;
	public DQuizRoleInfo	info = new DQuizRoleInfo();

	public override object Clone()
	{	
		QuizRoleInfoNotify _QuizRoleInfoNotify = new QuizRoleInfoNotify();
		// Clones info so the copy and this message do not share the object reference.
		_QuizRoleInfoNotify.info = (DQuizRoleInfo)this.info.Clone();
		return _QuizRoleInfoNotify;
	}

	public QuizRoleInfoNotify() : base(4500)
	{
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.info);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		os.unmarshal(this.info);
		return os;
	}
}

}
