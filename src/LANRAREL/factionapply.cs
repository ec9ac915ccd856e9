/*
 * Protocol message with roleid, a one-byte flag, factionid, target_roleid and localsid. All are
 * plain values, so Clone is a field-by-field copy, and marshal and unmarshal share one fixed
 * order.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionApply : Protocol
	{	
		public const int PROTOCOL_TYPE = 4209;
		public long	roleid;
		public sbyte	flag;
		public long	factionid;
		public long	target_roleid;
		public uint    localsid;

		public FactionApply() : base (4209, 128, 1)
		{
			roleid = 0;
			flag = 0;
			factionid = 0;
			target_roleid = 0;
			localsid = 0;
		}
		public override object Clone()
		{
			FactionApply p = new FactionApply();
			p.roleid = roleid;
			p.flag = flag;
			p.factionid = factionid;
			p.target_roleid = target_roleid;
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(flag);
			os.marshal(factionid);
			os.marshal(target_roleid);
			os.marshal(localsid);
			return os;
		}

		/// <summary>
		/// Three longs follow the sbyte here. factionid and target_roleid have the same type, so
		/// swapping them in only one method would still decode but would exchange the two values.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();	
			flag = os.unmarshal_sbyte();	
			factionid = os.unmarshal_long();	
			target_roleid = os.unmarshal_long();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
