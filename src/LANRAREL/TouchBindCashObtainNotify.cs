/*
 * Command 2059 carries a long cash value and an int obtain_bindcash. They are written as the long
 * and then the int, and unmarshal reads them in that same order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class TouchBindCashObtainNotify : Command
	{
		public const int COMMAND_TYPE = 2059;
		
		public long cash;
		public int obtain_bindcash;
		
		public TouchBindCashObtainNotify() : base(COMMAND_TYPE) 
		{
			cash = 0;
			obtain_bindcash = 0;
		}
		
		public override object Clone()
		{
			TouchBindCashObtainNotify o = new TouchBindCashObtainNotify();
			o.cash = cash;
			o.obtain_bindcash = obtain_bindcash;
			
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(cash);
			os.marshal(obtain_bindcash);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			cash = os.unmarshal_long();
			obtain_bindcash = os.unmarshal_int();
			
			return os;
		}
	}
}
