/*
 * Protocol message carrying retcode, faction ids and names, master details, population and online
 * counts, level, an announce buffer and a MemberInfo vector. These are followed by time,
 * contribution, money, abdication, server and rank values, a GFactionOfficerTitle vector and
 * localsid. marshal writes all of these in declaration order and unmarshal reads them back in that
 * same order, so any field added or moved must change both methods together. Clone assigns value
 * fields directly and calls Clone on every Octets and vector field.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class FactionInfo_Re : Protocol
	{	
		public const int PROTOCOL_TYPE = 4204;
		public int	retcode;
		public long	factionid;
		public Octets	factionname;
		public Octets factionsimplename;
		public long	master;
		public sbyte 	mastergender;
		public Octets	mastername;
		public int	population;
		public short	online;
		public sbyte	level;
		public Octets	announce;
		/// <summary>
		/// members is decoded in place by os.unmarshal, so the constructor must create it before
		/// any decode.
		/// </summary>
		public RpcDataVector<MemberInfo> members;

		/// <summary>
		/// The fields from here on follow the members vector on the wire, so they are read only
		/// after the whole vector has been decoded.
		/// </summary>
		public  int      createtime;
		public  int      contribution;
		public  int      faction_money;
		public  int      abdicate_time;
        	public  long     abdicate_id;
        	public  int 	 server_id;
		public  short    level_rank;
		public  short    last_week_level_rank;
		public RpcDataVector<GFactionOfficerTitle> faction_officer_title_vec;
		public uint    localsid;

		/// <summary>
		/// The second base argument, 20485760, is much larger than that of any other message in
		/// this set.
		/// </summary>
		public FactionInfo_Re() : base(4204, 20485760, 1)
		{
			retcode = 0;
			factionid = 0;
			factionname = new Octets();
			factionsimplename = new Octets();
			master = 0;
			mastergender = 0;
			mastername = new Octets();
			population = 0;
			online = 0;
			level = 0;
			announce = new Octets();
			members = new RpcDataVector<MemberInfo>();

			createtime = 0;
			contribution = 0;
			faction_money = 0;
			abdicate_time = 0;
			abdicate_id = 0;
			server_id = 0;
			level_rank = 0;
			last_week_level_rank = 0;
			faction_officer_title_vec = new RpcDataVector<GFactionOfficerTitle>();
			localsid = 0;
		}
		public override object Clone()
		{
			FactionInfo_Re p = new FactionInfo_Re();
			p.retcode = retcode;
			p.factionid = factionid;
			p.factionname = (Octets) factionname.Clone();
			p.factionsimplename = (Octets) factionsimplename.Clone();
			p.master = master;
			p.mastergender = mastergender;
			p.mastername = (Octets) mastername.Clone();
			p.population = population;
			p.online = online;
			p.level = level;
			p.announce = (Octets) announce.Clone();
			p.members = (RpcDataVector<MemberInfo>) members.Clone();

			p.createtime = createtime;
			p.contribution = contribution;
			p.faction_money = faction_money;
			p.abdicate_time = abdicate_time;
			p.abdicate_id = abdicate_id;
			p.server_id = server_id;
			p.level_rank = level_rank;
			p.last_week_level_rank = last_week_level_rank;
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
			os.marshal(master);
			os.marshal(mastergender);
			os.marshal(mastername);
			os.marshal(population);
			os.marshal(online);
			os.marshal(level);
			os.marshal(announce);
			os.marshal(members);

			os.marshal(createtime);
			os.marshal(contribution);
			os.marshal(faction_money);
			os.marshal(abdicate_time);
			os.marshal(abdicate_id);
			os.marshal(server_id);
			os.marshal(level_rank);
			os.marshal(last_week_level_rank);
			os.marshal(faction_officer_title_vec);
			os.marshal(localsid);
			return os;
		}

		/// <summary>
		/// Types must match marshal one for one. online, level_rank and last_week_level_rank are
		/// shorts, mastergender and level are sbytes, and abdicate_id is the only long after
		/// members.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			retcode = os.unmarshal_int();	
			factionid = os.unmarshal_long();	
			factionname = os.unmarshal_Octets();	
			factionsimplename = os.unmarshal_Octets();
			master = os.unmarshal_long();	
			mastergender = os.unmarshal_sbyte();	
			mastername = os.unmarshal_Octets();	
			population = os.unmarshal_int();	
			online = os.unmarshal_short();	
			level = os.unmarshal_sbyte();	
			announce = os.unmarshal_Octets();	
			os.unmarshal(members);

			createtime = os.unmarshal_int();	
			contribution = os.unmarshal_int();	
			faction_money = os.unmarshal_int();	
			abdicate_time = os.unmarshal_int();	
			abdicate_id = os.unmarshal_long();	
			server_id = os.unmarshal_int();	
			level_rank = os.unmarshal_short();	
			last_week_level_rank = os.unmarshal_short();	
			// Like members, the officer title vector is filled into its existing instance, before
			// the final uint localsid.
			os.unmarshal(faction_officer_title_vec);
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
