/*
 * Command 1413 has no payload. marshal and unmarshal hand the stream back unchanged, and Clone
 * just constructs a new instance because there is nothing to copy.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class DatingTaskNotify : Command
	{
		public DatingTaskNotify() : base(COMMAND_TYPE) {}		
		public const int COMMAND_TYPE = 1413;
		
		public override object Clone()
		{
			DatingTaskNotify g = new DatingTaskNotify();
			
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
