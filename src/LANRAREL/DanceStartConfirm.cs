/*
 * Command 1052 has no payload. marshal and unmarshal leave the stream as it is, and Clone returns
 * a fresh instance because there is no state to copy.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class DanceStartConfirm : Command
	{
		public DanceStartConfirm() : base(COMMAND_TYPE) {}		
		public const int COMMAND_TYPE = 1052;
		
		public override object Clone()
		{
			DanceStartConfirm g = new DanceStartConfirm();
			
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
