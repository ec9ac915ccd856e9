/*
 * Reply command 10001 carries an int retcode and an Octets msg, in that order. unmarshal reads
 * retcode first and then replaces msg with a new Octets taken from the stream, while Clone clones
 * msg.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class DebugGSCmd_Re : Command
	{
		public DebugGSCmd_Re() : base(COMMAND_TYPE)
		{
			this.retcode = 0;
			this.msg = new Octets();
		}
		
		public const int COMMAND_TYPE = 10001;
		
		public int retcode;
		public Octets msg;

		public override object Clone()
		{
			return new DebugGSCmd_Re
			{
				retcode = retcode,
				msg = (Octets)this.msg.Clone(),
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			
			os.marshal(msg);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			
			msg = os.unmarshal_Octets();
			
			return os;
		}		
	}
}
