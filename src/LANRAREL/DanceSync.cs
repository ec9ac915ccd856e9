/*
 * Command 1053 carries a single int, sec. marshal writes it, unmarshal reads it back, and Clone
 * copies it, so both sides must agree that it is the payload's only field.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class DanceSync : Command
	{
		public DanceSync() : base(COMMAND_TYPE)
		{
			this.sec = 0;
		}
		
		public const int COMMAND_TYPE = 1053;
		
		public int sec;

		public override object Clone()
		{
			return new DanceSync
			{
				sec = sec,
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(sec);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			sec = os.unmarshal_int();
			
			return os;
		}		
	}
}
