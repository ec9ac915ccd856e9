/*
 * Command 4083 carries a long roleid, a vector of GInventory entries and an IntVector of
 * locations, followed by an sbyte season and a byte pocket_type. The two vectors sit between the
 * long and the bytes, so unmarshal must read them at the same point. Both vectors are filled in
 * place and cloned separately.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class EquipChangeNotify : Command
	{
		public EquipChangeNotify() : base(COMMAND_TYPE)
		{
			this.roleid = 0;
			this.active_items = new RpcDataVector<GInventory>();
			this.inactive_locations = new IntVector();
			this.season = 0;
			this.pocket_type = 0;
		}
		
		public const int COMMAND_TYPE = 4083;
		
		public long roleid;
		public RpcDataVector<GInventory> active_items;
		public IntVector inactive_locations;
		public sbyte season;
		public byte pocket_type;

		public override object Clone()
		{
			return new EquipChangeNotify
			{
				roleid = roleid,
				active_items = (RpcDataVector<GInventory>)this.active_items.Clone(),
				inactive_locations = (IntVector)this.inactive_locations.Clone(),
				season = season,
				pocket_type = pocket_type,
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			
			os.marshal(active_items);
			
			os.marshal(inactive_locations);
			
			os.marshal(season);
			os.marshal(pocket_type);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			
			os.unmarshal(active_items);
			
			os.unmarshal(inactive_locations);
			
			// season is signed and pocket_type is unsigned, so each side uses the matching
			// single-byte overload for its field.
			season = os.unmarshal_sbyte();
			pocket_type = os.unmarshal_byte();
			
			return os;
		}		
	}
}
