/*
 * Carries a faction rename notice: a flag int, the faction id, and the former and new full and
 * short names as byte sequences. Clone copies each Octets through its own Clone, so the copy and
 * the source hold separate name objects. marshal and unmarshal keep the same six-field order.
 */
using LANRAREL.IO;
using LANRAREL.Common;
namespace LANRAREL
{
	public class BroadCastFactionModifyName : Protocol
	{
		public new const int PROTOCOL_TYPE = 4294 /*0x10C6*/;
		public int is_your_faction;
		public long factionid;
		public Octets former_faction_name;
		public Octets former_faction_simplename;
		public Octets new_faction_name;
		public Octets new_faction_simplename;
		public BroadCastFactionModifyName() : base(4294 /*0x10C6*/, 1024, 1)
		{

			this.is_your_faction = 0;
			this.factionid = 0;
			// Each name starts as an empty Octets so a fresh instance can be marshalled. unmarshal
			// replaces these objects with ones read from the stream.
			this.former_faction_name = new Octets();
			this.former_faction_simplename = new Octets();
			this.new_faction_name = new Octets();
			this.new_faction_simplename = new Octets();
		}

		///<summary>
		/// 自动生成 copy函数
		///</summary>
		public override object Clone()
		{
			return new BroadCastFactionModifyName()
			{
				is_your_faction = is_your_faction,
				factionid = factionid,
				former_faction_name = (Octets)former_faction_name.Clone(),
				former_faction_simplename = (Octets)former_faction_simplename.Clone(),
				new_faction_name = (Octets)new_faction_name.Clone(),
				new_faction_simplename = (Octets)new_faction_simplename.Clone(),

			};
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(is_your_faction);
			os.marshal(factionid);
			// Former names go before new names. Swapping these lines without doing the same in
			// unmarshal would swap the old and new values on decode.
			os.marshal(former_faction_name);
			os.marshal(former_faction_simplename);
			os.marshal(new_faction_name);
			os.marshal(new_faction_simplename);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			this.is_your_faction = os.unmarshal_int();
			this.factionid = os.unmarshal_long();
			this.former_faction_name = os.unmarshal_Octets();
			this.former_faction_simplename = os.unmarshal_Octets();
			this.new_faction_name = os.unmarshal_Octets();
			this.new_faction_simplename = os.unmarshal_Octets();
			return os;
		}

	}
}
