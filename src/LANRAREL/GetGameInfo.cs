/*
 * Command 1055 has no payload. marshal and unmarshal hand back the stream unchanged, and Clone
 * constructs a new instance because there is nothing to copy.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class GetGameInfo : Command
	{
		public GetGameInfo() : base(COMMAND_TYPE) {}		
		public const int COMMAND_TYPE = 1055;
		
		public override object Clone()
		{
			GetGameInfo g = new GetGameInfo();
			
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
