/*
 * Command 4081 carries only the int reserved1, which marshal writes and unmarshal reads. Nothing
 * in this class reads or sets the value beyond copying and serializing it.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class EquipmentGet : Command
	{
		public EquipmentGet() : base(COMMAND_TYPE)
		{
			this.reserved1 = 0;
		}
		
		public const int COMMAND_TYPE = 4081;
		
		public int reserved1;

		public override object Clone()
		{
			return new EquipmentGet
			{
				reserved1 = reserved1,
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(reserved1);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			reserved1 = os.unmarshal_int();
			
			return os;
		}		
	}
}
