/*
 * Protocol message with roleid, two name byte buffers, a vector of GFactionOfficerTitle entries
 * and localsid. marshal writes them in that order, unmarshal reads them back the same way, and
 * Clone clones each buffer and the vector.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class FactionCreate : Protocol
	{	
		public const int PROTOCOL_TYPE = 4201;
		public long	roleid;
		public Octets	factionname;
		public Octets factionsimplename;
		public RpcDataVector<GFactionOfficerTitle> faction_officer_title_vec;
		public uint    localsid;

		public FactionCreate() : base (4201, 128, 1)
		{
			roleid = 0;
			factionname = new Octets();
			factionsimplename = new Octets();
			faction_officer_title_vec = new RpcDataVector<GFactionOfficerTitle>();
			localsid = 0;
		}
		public override object Clone()
		{
			FactionCreate p = new FactionCreate();
			p.roleid = roleid;
			p.factionname = (Octets) factionname.Clone();
			p.factionsimplename = (Octets) factionsimplename.Clone();
			p.faction_officer_title_vec = (RpcDataVector<GFactionOfficerTitle>) faction_officer_title_vec.Clone();
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(factionname);
			os.marshal(factionsimplename);
			os.marshal(faction_officer_title_vec);
			os.marshal(localsid);
			return os;
		}

		/// <summary>
		/// The two Octets fields are replaced by freshly decoded buffers. faction_officer_title_vec
		/// is instead filled through os.unmarshal into the vector the constructor created.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();	
			factionname = os.unmarshal_Octets();	
			factionsimplename = os.unmarshal_Octets();
			os.unmarshal(faction_officer_title_vec);
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
