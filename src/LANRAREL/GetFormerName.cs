/*
 * Command 3005 carries one long, roleid. marshal writes it through the long overload, unmarshal
 * reads it with unmarshal_long, and Clone copies it by value.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class GetFormerName : Command
	{
		public GetFormerName() : base(COMMAND_TYPE)
		{
			this.roleid = 0;
		}
		
		public const int COMMAND_TYPE = 3005;
		
		public long roleid;

		public override object Clone()
		{
			return new GetFormerName
			{
				roleid = roleid,
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			
			return os;
		}		
	}
}
