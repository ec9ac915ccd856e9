/*
 * Command 1101 has no payload. marshal and unmarshal return the stream without touching it, and
 * Clone only builds a new instance because there are no fields to copy.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class DanceScoreNewRecordNotify : Command
	{
		public DanceScoreNewRecordNotify() : base(COMMAND_TYPE) {}		
		public const int COMMAND_TYPE = 1101;
		
		public override object Clone()
		{
			DanceScoreNewRecordNotify g = new DanceScoreNewRecordNotify();
			
			return g;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			return os;
		}
	}
}
