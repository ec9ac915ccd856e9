/*
 * Command 4301 has no fields. Its marshal and unmarshal leave the stream unchanged, so its body is
 * empty.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class WebTouchGetReward : Command
	{
		public const int COMMAND_TYPE = 4301;
		
		public WebTouchGetReward() : base(COMMAND_TYPE) 
		{
		}
		
		public override object Clone()
		{
			WebTouchGetReward o = new WebTouchGetReward();
			
			return o;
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
