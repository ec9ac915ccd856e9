/*
 * Command 2007 carries one long, exp. marshal writes it through the long overload and unmarshal
 * reads it with unmarshal_long, so both sides treat the value as 64-bit.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class ExpNotify : Command
	{
		public ExpNotify() : base(COMMAND_TYPE)
		{
			this.exp = 0;
		}
		
		public const int COMMAND_TYPE = 2007;
		
		public long exp;

		public override object Clone()
		{
			return new ExpNotify
			{
				exp = exp,
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(exp);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			exp = os.unmarshal_long();
			
			return os;
		}		
	}
}
