 
/*
 * Holds a fuller player profile than PlayerBasicInfo: profile fields, equipped inventory, faction
 * membership, partner and ring data, and a list of former names. marshal writes all twenty-eight
 * fields in declaration order, and unmarshal reads them back in exactly that order, so the field
 * list defines the message layout. Clone clones all six Octets fields and both RpcDataVector
 * fields and copies the value fields, so the copy holds none of the source's references.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class PlayerBriefInfo : MarshalData 
	{
	    public long                     id;
	    public int                      server_id;
	    public Octets                   name;
	    public byte                     gender;
	    public int                      level;
	    public sbyte                    hide_mask;
	    public Octets                   city;
	    public byte                     age;
	    public int                      popularity;
	    public sbyte                    constellation;
	    public Octets                   signature;
	    /// <summary>
	    /// A vector of GInventory entries, marshalled as one unit by os.marshal and filled in place
	    /// by os.unmarshal rather than replaced.
	    /// </summary>
	    public RpcDataVector<GInventory> equipment;
	    public int                      vip_level;
	    /// <summary>
	    /// Faction block: the id as a long, then title and level as sbytes, then full and short
	    /// names as Octets, in that stream order.
	    /// </summary>
	    public long                     factionid;
	    public sbyte                    factiontitle;
	    public sbyte                    factionlevel;
	    public Octets                   factionname;
	    public Octets                   factionsimplename;
	    /// <summary>
	    /// Partner block: a long id, a byte type, two ints and an Octets announcement, written in
	    /// this order.
	    /// </summary>
	    public long                     lover;
	    public byte                     lover_type;
	    public int                      love_value;
	    public int                      affection;
	    public Octets                   love_announce;
	    public int                      active_portrait_actionid;
	    /// <summary>
	    /// Two shorts followed by a byte; unmarshal uses unmarshal_short twice and then
	    /// unmarshal_byte to match.
	    /// </summary>
	    public short                    ring_level;
	    public short                    active_ring_level;
	    public byte                     ring_status;
	    /// <summary>
	    /// Last on the stream, and read in place into the vector the constructor created.
	    /// </summary>
	    public RpcDataVector<FormerNameInfo> former_names;
		
		/// <summary>
		/// Every reference field starts as an empty Octets or RpcDataVector. unmarshal depends on
		/// the two vectors already existing, because it reads into them instead of assigning them.
		/// </summary>
		public PlayerBriefInfo() 
		{
		    id = 0;
		    server_id = 0;
		    name = new Octets();
		    gender = 0;
		    level = 0;
		    hide_mask = 0;
		    city = new Octets();
		    age = 0;
		    popularity = 0;
		    constellation = 0;
		    signature = new Octets();
		    equipment = new RpcDataVector<GInventory>();
		    vip_level = 0;
		    factionid = 0;
		    factiontitle = 0;
		    factionlevel = 0;
		    factionname = new Octets();
		    factionsimplename = new Octets();
		    lover = 0;
		    lover_type = 0;
		    love_value = 0;
		    affection = 0;
		    love_announce = new Octets();
		    active_portrait_actionid = 0;
		    ring_level = 0;
		    active_ring_level = 0;
		    ring_status = 0;
		    former_names = new RpcDataVector<FormerNameInfo>();
		}

        public override object Clone()
        {
            return new PlayerBriefInfo()
            {
                id = id,
                server_id = server_id,
                name = (Octets)name.Clone(),
                gender = gender,
                level = level,
                hide_mask = hide_mask,
                city = (Octets)city.Clone(),
                age = age,
                popularity = popularity,
                constellation = constellation,
                signature = (Octets)signature.Clone(),
                equipment = (RpcDataVector<GInventory>)equipment.Clone(),
                vip_level = vip_level,
                factionid = factionid,
                factiontitle = factiontitle,
                factionlevel = factionlevel,
                factionname = (Octets)factionname.Clone(),
                factionsimplename = (Octets)factionsimplename.Clone(),
                lover = lover,
                lover_type = lover_type,
                love_value = love_value,
                affection = affection,
                love_announce = (Octets)love_announce.Clone(),
                active_portrait_actionid = active_portrait_actionid,
                ring_level = ring_level,
                active_ring_level = active_ring_level,
                ring_status = ring_status,
                former_names = (RpcDataVector<FormerNameInfo>)former_names.Clone()
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(id);
		    os.marshal(server_id);
		    os.marshal(name);
		    os.marshal(gender);
		    os.marshal(level);
		    os.marshal(hide_mask);
		    os.marshal(city);
		    os.marshal(age);
		    os.marshal(popularity);
		    os.marshal(constellation);
		    os.marshal(signature);
		    os.marshal(equipment);
		    os.marshal(vip_level);
		    os.marshal(factionid);
		    os.marshal(factiontitle);
		    os.marshal(factionlevel);
		    os.marshal(factionname);
		    os.marshal(factionsimplename);
		    os.marshal(lover);
		    os.marshal(lover_type);
		    os.marshal(love_value);
		    os.marshal(affection);
		    os.marshal(love_announce);
		    os.marshal(active_portrait_actionid);
		    os.marshal(ring_level);
		    os.marshal(active_ring_level);
		    os.marshal(ring_status);
		    os.marshal(former_names);
		    return os;
		}

		/// <summary>
		/// Octets fields are reassigned from unmarshal_Octets, while the two vectors are read with
		/// os.unmarshal into the existing objects. If an instance is reused for a second unmarshal,
		/// what happens to vector entries already present is up to RpcDataVector's own unmarshal.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
		    id = os.unmarshal_long();
		    server_id = os.unmarshal_int();
		    name = os.unmarshal_Octets();
		    gender = os.unmarshal_byte();
		    level = os.unmarshal_int();
		    hide_mask = os.unmarshal_sbyte();
		    city = os.unmarshal_Octets();
		    age = os.unmarshal_byte();
		    popularity = os.unmarshal_int();
		    constellation = os.unmarshal_sbyte();
		    signature = os.unmarshal_Octets();
		    // Read between signature and vip_level, the same position equipment takes in marshal.
		    os.unmarshal(equipment);
		    vip_level = os.unmarshal_int();
		    factionid = os.unmarshal_long();
		    factiontitle = os.unmarshal_sbyte();
		    factionlevel = os.unmarshal_sbyte();
		    factionname = os.unmarshal_Octets();
		    factionsimplename = os.unmarshal_Octets();
		    lover = os.unmarshal_long();
		    lover_type = os.unmarshal_byte();
		    love_value = os.unmarshal_int();
		    affection = os.unmarshal_int();
		    love_announce = os.unmarshal_Octets();
		    active_portrait_actionid = os.unmarshal_int();
		    ring_level = os.unmarshal_short();
		    active_ring_level = os.unmarshal_short();
		    ring_status = os.unmarshal_byte();
		    os.unmarshal(former_names);
		    return os;
		}
	}
}
