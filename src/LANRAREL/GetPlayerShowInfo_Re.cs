/*
 * Holds a reply message of command type 2012 that describes one role: its name, gender, level,
 * equipment vector, faction data, VIP data, ring state and lover fields. The constructor gives
 * every field a defined value, with empty Octets and vectors, so a fresh instance can be
 * marshalled or filled by unmarshal straight away. marshal and unmarshal walk the seventeen fields
 * in the same fixed order, and the receiving side must read them with the same widths and in the
 * same order the sender wrote them. Clone produces a separate instance whose reference fields come
 * from their own Clone calls.
 */
namespace LANRAREL
{
    public class GetPlayerShowInfo_Re : Command
    {
        /// <summary>
        /// The same 2012 is passed literally to the base constructor, so the two values must be
        /// changed together.
        /// </summary>
        public const int COMMAND_TYPE = 2012;
        public int retcode;
        public long target_roleid;
        public Common.Octets name;
        public byte gender;
        public int level;
        public Common.RpcDataVector<Rpcdata.GInventory> equipment;
        public long factionid;
        /// <summary>
        /// This is a signed byte with a range of -128 to 127, read back with unmarshal_sbyte. The
        /// unmarshal call names the width explicitly, so a type change here must be mirrored there.
        /// </summary>
        public sbyte factiontitle;
        public sbyte factionlevel;
        public Common.Octets factionname;
        public Common.Octets factionsimplename;
        public int VIP_level;
        public Common.RpcDataVector<Rpcdata.GVIPPrivilege> VIP_privilege_settings;
        public short active_ring_level;
        public byte ring_status;
        public long lover;
        public byte lover_type;

        public GetPlayerShowInfo_Re() : base(2012)
        {
            retcode = 0;
            target_roleid = 0L;
            name = new Common.Octets();
            gender = 0;
            level = 0;
            equipment = new Common.RpcDataVector<Rpcdata.GInventory>();
            factionid = 0L;
            factiontitle = 0;
            factionlevel = 0;
            factionname = new Common.Octets();
            factionsimplename = new Common.Octets();
            VIP_level = 0;
            VIP_privilege_settings = new Common.RpcDataVector<Rpcdata.GVIPPrivilege>();
            active_ring_level = 0;
            ring_status = 0;
            lover = 0;
            lover_type = 0;
        }

        /// <summary>
        /// Value fields are copied directly. Each Octets and vector field is set to the result of
        /// its own Clone call instead of being assigned the original reference.
        /// </summary>
        public override object Clone()
        {
            GetPlayerShowInfo_Re g = new GetPlayerShowInfo_Re();
            g.retcode = this.retcode;
            g.target_roleid = this.target_roleid;
            g.name = (Common.Octets)this.name.Clone();
            g.gender = this.gender;
            g.level = this.level;
            g.equipment = (Common.RpcDataVector<Rpcdata.GInventory>)this.equipment.Clone();
            g.factionid = this.factionid;
            g.factiontitle = this.factiontitle;
            g.factionlevel = this.factionlevel;
            g.factionname = (Common.Octets)this.factionname.Clone();
            g.factionsimplename = (Common.Octets)this.factionsimplename.Clone();
            g.VIP_level = this.VIP_level;
            g.VIP_privilege_settings = (Common.RpcDataVector<Rpcdata.GVIPPrivilege>)this.VIP_privilege_settings.Clone();
            g.active_ring_level = this.active_ring_level;
            g.ring_status = this.ring_status;
            g.lover = this.lover;
            g.lover_type = this.lover_type;
            return g;
        }

        /// <summary>
        /// The os.marshal overload is chosen by each field's static type, so the declared type
        /// decides what is written. Reordering these lines changes the wire layout.
        /// </summary>
        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.target_roleid);
            os.marshal(this.name);
            os.marshal(this.gender);
            os.marshal(this.level);
            os.marshal(this.equipment);
            os.marshal(this.factionid);
            os.marshal(this.factiontitle);
            os.marshal(this.factionlevel);
            os.marshal(this.factionname);
            os.marshal(this.factionsimplename);
            os.marshal(this.VIP_level);
            os.marshal(this.VIP_privilege_settings);
            os.marshal(this.active_ring_level);
            os.marshal(this.ring_status);
            os.marshal(this.lover);
            os.marshal(this.lover_type);
            return os;
        }

        /// <summary>
        /// Mirrors marshal step for step, and a read out of order or of the wrong width misaligns
        /// every field after it. Octets fields are replaced by newly returned objects, while the
        /// two vectors are filled through the existing instances the constructor created.
        /// </summary>
        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.retcode = os.unmarshal_int();
            this.target_roleid = os.unmarshal_long();
            this.name = os.unmarshal_Octets();
            this.gender = os.unmarshal_byte();
            this.level = os.unmarshal_int();
            // The existing vector is passed in to be filled instead of a returned one being
            // assigned, so this field has to be set when unmarshal runs.
            os.unmarshal(this.equipment);
            this.factionid = os.unmarshal_long();
            this.factiontitle = os.unmarshal_sbyte();
            this.factionlevel = os.unmarshal_sbyte();
            this.factionname = os.unmarshal_Octets();
            this.factionsimplename = os.unmarshal_Octets();
            this.VIP_level = os.unmarshal_int();
            os.unmarshal(this.VIP_privilege_settings);
            this.active_ring_level = os.unmarshal_short();
            this.ring_status = os.unmarshal_byte();
            this.lover = os.unmarshal_long();
            this.lover_type = os.unmarshal_byte();
            return os;
        }
    }
}
