/*
 * Command 4444 carrying two 64-bit ids, roleid and babyid, followed by a list of GInventory
 * records, active_items, and an IntVector, inactive_locations.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyEquipChangeNotify : Command
	{	
		public const int COMMAND_TYPE = 4444;
		public long roleid;
		public long babyid;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GInventory> active_items;
		public LANRAREL.Common.IntVector inactive_locations;
		
		/// <summary>
		/// Both collections are allocated here because unmarshal fills them in place rather than
		/// assigning new ones.
		/// </summary>
		public BabyEquipChangeNotify() : base(4444)
		{
			roleid = 0;
			babyid = 0;
			active_items = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GInventory>();
			inactive_locations = new LANRAREL.Common.IntVector();
		}
		
		public override object Clone()
		{
			// The two collections come from their own Clone calls, while roleid and babyid are
			// plain value copies.
			return new BabyEquipChangeNotify(){roleid = roleid, babyid = babyid, active_items = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GInventory>)active_items.Clone(), inactive_locations = (LANRAREL.Common.IntVector)inactive_locations.Clone()};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(babyid);
			os.marshal(active_items);
			os.marshal(inactive_locations);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			babyid = os.unmarshal_long();
			os.unmarshal(active_items);
			os.unmarshal(inactive_locations);
			return os;
		}
	}
}
