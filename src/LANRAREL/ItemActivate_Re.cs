/*
 * Reply of command type 4002. It returns retcode, the request's oper and pos, an int item_locate,
 * two Rpcdata.ItemPosLoc vectors for active and inactive positions, and pocket_type. Here
 * pocket_type is written last, after both vectors, whereas in the request it follows pos directly.
 * The two messages therefore share field names but not their order.
 */
namespace LANRAREL
{
    public class ItemActivate_Re : Command
    {
        public const int COMMAND_TYPE = 4002;
        public int retcode;
        public byte oper;
        public int pos;
        public int item_locate;
        public Common.RpcDataVector<Rpcdata.ItemPosLoc> active_pos;
        public Common.RpcDataVector<Rpcdata.ItemPosLoc> inactive_pos;
        public byte pocket_type;

        public ItemActivate_Re() : base(4002)
        {
            retcode = 0;
            oper = 0;
            pos = 0;
            item_locate = 0;
            active_pos = new Common.RpcDataVector<Rpcdata.ItemPosLoc>();
            inactive_pos = new Common.RpcDataVector<Rpcdata.ItemPosLoc>();
            pocket_type = 0;
        }

        /// <summary>
        /// Value fields are copied as they are. The two vectors come from their own Clone calls
        /// instead of being assigned the original references.
        /// </summary>
        public override object Clone()
        {
            ItemActivate_Re g = new ItemActivate_Re();
            g.retcode = this.retcode;
            g.oper = this.oper;
            g.pos = this.pos;
            g.item_locate = this.item_locate;
            g.active_pos = (Common.RpcDataVector<Rpcdata.ItemPosLoc>)this.active_pos.Clone();
            g.inactive_pos = (Common.RpcDataVector<Rpcdata.ItemPosLoc>)this.inactive_pos.Clone();
            g.pocket_type = this.pocket_type;
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.oper);
            os.marshal(this.pos);
            os.marshal(this.item_locate);
            os.marshal(this.active_pos);
            os.marshal(this.inactive_pos);
            os.marshal(this.pocket_type);
            return os;
        }

        /// <summary>
        /// The vectors are filled in place into the constructor's instances. pocket_type is read
        /// only after both vectors, so reading it correctly depends on both vectors having been
        /// read in full.
        /// </summary>
        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.retcode = os.unmarshal_int();
            this.oper = os.unmarshal_byte();
            this.pos = os.unmarshal_int();
            this.item_locate = os.unmarshal_int();
            os.unmarshal(this.active_pos);
            os.unmarshal(this.inactive_pos);
            this.pocket_type = os.unmarshal_byte();
            return os;
        }
    }
}
