/*
 * Summarizes one faction: its id, name and short name, level, master name and gender, population,
 * level rank, a vector of custom officer titles, and a server id. Clone clones the three Octets
 * fields and the title vector and copies the rest. marshal writes the ten fields in declaration
 * order and unmarshal reads them back in the same order, filling the title vector in place rather
 * than reassigning it.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class FactionInfoBrief : MarshalData
{
	public long factionid; // 帮派ID
	public LANRAREL.Common.Octets factionname; // 帮派名字
	public LANRAREL.Common.Octets factionsimplename; // 帮派小标
	/// <summary>
	/// level is a signed byte, so it cannot hold values above 127. It is read with unmarshal_sbyte.
	/// </summary>
	public sbyte level; // 帮派等级
	public LANRAREL.Common.Octets mastername; // 帮派帮主名字
	public sbyte mastergender; // 帮派帮主性别
	public int population; // 帮派人数
	public int level_rank; // 帮派等级排名
	public LANRAREL.Common.RpcDataVector<GFactionOfficerTitle> faction_officer_title_vec; // 保存用户自定义的官职名字列表
	/// <summary>
	/// server_id is the last field written, after the title vector, so a reader must consume the
	/// whole vector before reaching it.
	/// </summary>
	public int server_id; // 跨服：服务器ID

	public FactionInfoBrief()
	{
		factionid = 0L;
		factionname = new LANRAREL.Common.Octets();
		factionsimplename = new LANRAREL.Common.Octets();
		level = 0;
		mastername = new LANRAREL.Common.Octets();
		mastergender = 0;
		population = 0;
		level_rank = 0;
		faction_officer_title_vec = new LANRAREL.Common.RpcDataVector<GFactionOfficerTitle>();
		server_id = 0;
	}

	public override object Clone()
	{
		return new FactionInfoBrief()
		{
			factionid = this.factionid,
			factionname = (LANRAREL.Common.Octets)this.factionname.Clone(),
			factionsimplename = (LANRAREL.Common.Octets)this.factionsimplename.Clone(),
			level = this.level,
			mastername = (LANRAREL.Common.Octets)this.mastername.Clone(),
			mastergender = this.mastergender,
			population = this.population,
			level_rank = this.level_rank,
			faction_officer_title_vec = (LANRAREL.Common.RpcDataVector<GFactionOfficerTitle>)this.faction_officer_title_vec.Clone(),
			server_id = this.server_id
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.factionid);
		os.marshal(this.factionname);
		os.marshal(this.factionsimplename);
		os.marshal(this.level);
		os.marshal(this.mastername);
		os.marshal(this.mastergender);
		os.marshal(this.population);
		os.marshal(this.level_rank);
		os.marshal(this.faction_officer_title_vec);
		os.marshal(this.server_id);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.factionid = os.unmarshal_long();
		this.factionname = os.unmarshal_Octets();
		this.factionsimplename = os.unmarshal_Octets();
		// level and mastergender are the two sbyte reads, and their positions between the Octets
		// fields must match marshal exactly.
		this.level = os.unmarshal_sbyte();
		this.mastername = os.unmarshal_Octets();
		this.mastergender = os.unmarshal_sbyte();
		this.population = os.unmarshal_int();
		this.level_rank = os.unmarshal_int();
		os.unmarshal(this.faction_officer_title_vec);
		this.server_id = os.unmarshal_int();
		return os;
	}
}

}
