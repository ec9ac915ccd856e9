/*
 * Protocol message carrying retcode, factionid, factionname, factionsimplename, a
 * GFactionOfficerTitle vector and localsid. marshal and unmarshal follow that order, and Clone
 * clones the buffers and the vector.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class FactionCreate_Re : Protocol
	{	
		public const int PROTOCOL_TYPE = 4202;
		public int	retcode;
		public long	factionid;
		public Octets	factionname;
		public Octets factionsimplename;
		public RpcDataVector<GFactionOfficerTitle> faction_officer_title_vec;
		public uint    localsid;

		public FactionCreate_Re() : base (4202, 128, 1)
		{
			retcode = 0;
			factionid = 0;
			factionname = new Octets();
			factionsimplename = new Octets();
			faction_officer_title_vec = new RpcDataVector<GFactionOfficerTitle>();
			localsid = 0;
		}
		/// <summary>
		/// The Octets fields and the vector are copied through their Clone methods, while the value
		/// fields are assigned directly.
		/// </summary>
		public override object Clone()
		{
			FactionCreate_Re p = new FactionCreate_Re();
			p.retcode = retcode;
			p.factionid = factionid;
			p.factionname = (Octets) factionname.Clone();
			p.factionsimplename = (Octets) factionsimplename.Clone();
			p.faction_officer_title_vec = (RpcDataVector<GFactionOfficerTitle>) faction_officer_title_vec.Clone();
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(factionid);
			os.marshal(factionname);
			os.marshal(factionsimplename);
			os.marshal(faction_officer_title_vec);
			os.marshal(localsid);
			return os;
		}

		/// <summary>
		/// Both names are read as separate Octets, so factionname must come before
		/// factionsimplename on both sides. The vector is decoded into the existing instance rather
		/// than assigned.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();	
			factionid = os.unmarshal_long();	
			factionname = os.unmarshal_Octets();	
			factionsimplename = os.unmarshal_Octets();
			os.unmarshal(faction_officer_title_vec);
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
