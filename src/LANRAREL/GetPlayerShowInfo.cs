/*
 * Command 2011 carries one long, target_roleid. marshal writes it, unmarshal reads it with
 * unmarshal_long, and Clone copies it by value, so the request holds exactly one 64-bit field.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class GetPlayerShowInfo : Command
	{
		public GetPlayerShowInfo() : base(COMMAND_TYPE)
		{
			this.target_roleid = 0;
		}
		
		public const int COMMAND_TYPE = 2011;
		
		public long target_roleid;

		public override object Clone()
		{
			return new GetPlayerShowInfo
			{
				target_roleid = target_roleid,
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(target_roleid);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			target_roleid = os.unmarshal_long();
			
			return os;
		}		
	}
}
