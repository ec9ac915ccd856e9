/*
 * Protocol message carrying retcode, a flag byte, factionid, a factionname byte buffer and
 * localsid. marshal and unmarshal handle them in that order, and Clone duplicates the name buffer
 * through its Clone.
 */
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionApply_Re : Protocol
	{	
		public const int PROTOCOL_TYPE = 4210;
		public int	retcode;
		public sbyte	flag;
		public long	factionid;
		public Octets	factionname;
		public uint    localsid;

		public FactionApply_Re() : base (4210, 128, 1)
		{
			retcode = 0;
			flag = 0;
			factionid = 0;
			factionname = new Octets();
			localsid = 0;
		}
		public override object Clone()
		{
			FactionApply_Re p = new FactionApply_Re();
			p.retcode = retcode;
			p.flag = flag;
			p.factionid = factionid;
			p.factionname = (Octets) factionname.Clone();
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(flag);
			os.marshal(factionid);
			os.marshal(factionname);
			os.marshal(localsid);
			return os;
		}

		/// <summary>
		/// factionname is read as Octets between the long factionid and the uint localsid. Any
		/// change to its position must also be made in marshal.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();	
			flag = os.unmarshal_sbyte();	
			factionid = os.unmarshal_long();	
			factionname = os.unmarshal_Octets();	
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
