/*
 * Reply command 4082 carries an int retcode, a GInventory vector named items, and then a byte
 * pocket_type.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class EquipmentGet_Re : Command
	{
		public EquipmentGet_Re() : base(COMMAND_TYPE)
		{
			this.retcode = 0;
			this.items = new RpcDataVector<GInventory>();
			this.pocket_type = 0;
		}
		
		public const int COMMAND_TYPE = 4082;
		
		public int retcode;
		public RpcDataVector<GInventory> items;
		public byte pocket_type;

		public override object Clone()
		{
			return new EquipmentGet_Re
			{
				retcode = retcode,
				items = (RpcDataVector<GInventory>)this.items.Clone(),
				pocket_type = pocket_type,
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			
			os.marshal(items);
			os.marshal(pocket_type);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();
			
			os.unmarshal(items);
			
			// The byte comes after the vector on both sides. unmarshal must finish filling the
			// constructor's items vector before this read, or pocket_type would take a byte from
			// the vector's data.
			pocket_type = os.unmarshal_byte();
			
			return os;
		}		
	}
}
