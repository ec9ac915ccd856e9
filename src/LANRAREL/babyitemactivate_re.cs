/*
 * Command 4443 carrying oper and pos as in BabyItemActivate (4442) after an int retcode, then
 * item_locate and the same two collection types as BabyEquipChangeNotify (4444).
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyItemActivate_Re : Command
	{	
		public const int COMMAND_TYPE = 4443;
		public int retcode;
		public byte oper;
		public int pos;
		public int item_locate;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GInventory> active_items;
		public LANRAREL.Common.IntVector inactive_locations;
		
		/// <summary>
		/// active_items and inactive_locations must be allocated here, since unmarshal decodes into
		/// the existing objects.
		/// </summary>
		public BabyItemActivate_Re() : base(4443)
		{
			retcode = 0;
			oper = 0;
			pos = 0;
			item_locate = 0;
			active_items = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GInventory>();
			inactive_locations = new LANRAREL.Common.IntVector();
		}
		
		public override object Clone()
		{
			// Collections are copied through their own Clone calls; the four scalars are copied by
			// value.
			return new BabyItemActivate_Re(){retcode = retcode, oper = oper, pos = pos, item_locate = item_locate, active_items = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GInventory>)active_items.Clone(), inactive_locations = (LANRAREL.Common.IntVector)inactive_locations.Clone()};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// Wire order is retcode, oper, pos, item_locate, active_items, inactive_locations; pos
			// and item_locate are adjacent ints, so swapping their reads in unmarshal would go
			// unnoticed.
			os.marshal(retcode);
			os.marshal(oper);
			os.marshal(pos);
			os.marshal(item_locate);
			os.marshal(active_items);
			os.marshal(inactive_locations);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			oper = os.unmarshal_byte();
			pos = os.unmarshal_int();
			item_locate = os.unmarshal_int();
			os.unmarshal(active_items);
			os.unmarshal(inactive_locations);
			return os;
		}
	}
}
