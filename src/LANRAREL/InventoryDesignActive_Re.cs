/*
 * Reply of command type 4068 carrying retcode and id, then two vectors of Rpcdata.ItemPosLoc named
 * active_pos and inactive_pos. The active vector is always written and read before the inactive
 * one. Swapping the two lines in only one of marshal or unmarshal would hand each list's contents
 * to the other field.
 */
namespace LANRAREL
{
    public class InventoryDesignActive_Re : Command
    {
        public const int COMMAND_TYPE = 4068;
        public int retcode;
        public int id;
        public Common.RpcDataVector<Rpcdata.ItemPosLoc> active_pos;
        public Common.RpcDataVector<Rpcdata.ItemPosLoc> inactive_pos;

        public InventoryDesignActive_Re() : base(4068)
        {
            retcode = 0;
            id = 0;
            active_pos = new Common.RpcDataVector<Rpcdata.ItemPosLoc>();
            inactive_pos = new Common.RpcDataVector<Rpcdata.ItemPosLoc>();
        }

        public override object Clone()
        {
            InventoryDesignActive_Re g = new InventoryDesignActive_Re();
            g.retcode = this.retcode;
            g.id = this.id;
            g.active_pos = (Common.RpcDataVector<Rpcdata.ItemPosLoc>)this.active_pos.Clone();
            g.inactive_pos = (Common.RpcDataVector<Rpcdata.ItemPosLoc>)this.inactive_pos.Clone();
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.id);
            os.marshal(this.active_pos);
            os.marshal(this.inactive_pos);
            return os;
        }

        /// <summary>
        /// Both vectors are filled into the instances the constructor created, so both must be set
        /// before this runs.
        /// </summary>
        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.retcode = os.unmarshal_int();
            this.id = os.unmarshal_int();
            os.unmarshal(this.active_pos);
            os.unmarshal(this.inactive_pos);
            return os;
        }
    }
}
