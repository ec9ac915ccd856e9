/*
 * Command 1301 carries two longs, roleid and factionid, then two sbytes, factiontitle and
 * factionlevel, and finally two Octets names. marshal writes the fixed-width fields first and the
 * Octets last. unmarshal follows the same order and replaces each Octets field with a new object
 * from the stream.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class FactionInfoUpdateNotify : Command
	{
		public FactionInfoUpdateNotify() : base(COMMAND_TYPE)
		{
			this.roleid = 0;
			this.factionid = 0;
			this.factiontitle = 0;
			this.factionlevel = 0;
			this.factionname = new Octets();
			this.factionsimplename = new Octets();
		}
		
		public const int COMMAND_TYPE = 1301;
		
		public long roleid;
		public long factionid;
		public sbyte factiontitle;
		public sbyte factionlevel;
		public Octets factionname;
		public Octets factionsimplename;

		public override object Clone()
		{
			return new FactionInfoUpdateNotify
			{
				roleid = roleid,
				factionid = factionid,
				factiontitle = factiontitle,
				factionlevel = factionlevel,
				factionname = (Octets)this.factionname.Clone(),
				factionsimplename = (Octets)this.factionsimplename.Clone(),
			};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(factionid);
			os.marshal(factiontitle);
			os.marshal(factionlevel);
			
			os.marshal(factionname);
			os.marshal(factionsimplename);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			factionid = os.unmarshal_long();
			// Both small fields are sbyte and are read with unmarshal_sbyte, matching the sbyte
			// overload used in marshal.
			factiontitle = os.unmarshal_sbyte();
			factionlevel = os.unmarshal_sbyte();
			
			factionname = os.unmarshal_Octets();
			
			factionsimplename = os.unmarshal_Octets();
			
			return os;
		}		
	}
}
