/*
 * Notification of command type 4007 carrying pos, id and item_locate as ints, a vector of
 * Rpcdata.ItemPosLoc in active_pos, and a trailing pocket_type byte. Unlike ItemActivate_Re, it
 * has a single position vector and no retcode.
 */
namespace LANRAREL
{
    public class ItemExpireNotify : Command
    {
        public const int COMMAND_TYPE = 4007;
        public int pos;
        public int id;
        public int item_locate;
        public Common.RpcDataVector<Rpcdata.ItemPosLoc> active_pos;
        public byte pocket_type;

        public ItemExpireNotify() : base(4007)
        {
            pos = 0;
            id = 0;
            item_locate = 0;
            active_pos = new Common.RpcDataVector<Rpcdata.ItemPosLoc>();
            pocket_type = 0;
        }

        public override object Clone()
        {
            ItemExpireNotify g = new ItemExpireNotify();
            g.pos = this.pos;
            g.id = this.id;
            g.item_locate = this.item_locate;
            g.active_pos = (Common.RpcDataVector<Rpcdata.ItemPosLoc>)this.active_pos.Clone();
            g.pocket_type = this.pocket_type;
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.pos);
            os.marshal(this.id);
            os.marshal(this.item_locate);
            os.marshal(this.active_pos);
            os.marshal(this.pocket_type);
            return os;
        }

        /// <summary>
        /// active_pos is filled into the existing instance, so it must be set before this call.
        /// pocket_type is the last value read and comes after the vector.
        /// </summary>
        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.pos = os.unmarshal_int();
            this.id = os.unmarshal_int();
            this.item_locate = os.unmarshal_int();
            os.unmarshal(this.active_pos);
            this.pocket_type = os.unmarshal_byte();
            return os;
        }
    }
}
