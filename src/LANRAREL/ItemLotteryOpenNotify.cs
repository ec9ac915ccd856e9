/*
 * Notification of command type 4012 carrying id, slot and a vector of Rpcdata.GPair entries in
 * obtain_items. The second int here is slot where the 4011 message has gift_type, so the payload
 * bytes alone do not show which of the two a message is.
 */
namespace LANRAREL
{
    public class ItemLotteryOpenNotify : Command
    {
        public const int COMMAND_TYPE = 4012;
        public int id;
        public int slot;
        public Common.RpcDataVector<Rpcdata.GPair> obtain_items;

        public ItemLotteryOpenNotify() : base(4012)
        {
            id = 0;
            slot = 0;
            obtain_items = new Common.RpcDataVector<Rpcdata.GPair>();
        }

        public override object Clone()
        {
            ItemLotteryOpenNotify g = new ItemLotteryOpenNotify();
            g.id = this.id;
            g.slot = this.slot;
            g.obtain_items = (Common.RpcDataVector<Rpcdata.GPair>)this.obtain_items.Clone();
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.id);
            os.marshal(this.slot);
            os.marshal(this.obtain_items);
            return os;
        }

        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.id = os.unmarshal_int();
            this.slot = os.unmarshal_int();
            // obtain_items is filled into the instance the constructor created.
            os.unmarshal(this.obtain_items);
            return os;
        }
    }
}
