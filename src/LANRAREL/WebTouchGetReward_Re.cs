/*
 * Command 4302 carries a single int retcode, written and read as one int. Clone copies it into a
 * new instance.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class WebTouchGetReward_Re : Command
	{
		public const int COMMAND_TYPE = 4302;
		
		public int retcode;
		
		public WebTouchGetReward_Re() : base(COMMAND_TYPE) 
		{
			retcode = 0;
		}
		
		public override object Clone()
		{
			WebTouchGetReward_Re o = new WebTouchGetReward_Re();
			o.retcode = retcode;
			
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			
			return os;
		}
	}
}
