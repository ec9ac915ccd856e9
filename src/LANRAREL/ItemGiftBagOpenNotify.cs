/*
 * Notification of command type 4011 carrying an int id, an int gift_type and a vector of
 * Rpcdata.GPair entries in obtain_items. It has the same payload shape as ItemLotteryOpenNotify:
 * an int, an int, then a GPair vector. Without the command type, the two payloads cannot be told
 * apart.
 */
namespace LANRAREL
{
    public class ItemGiftBagOpenNotify : Command
    {
        public const int COMMAND_TYPE = 4011;
        public int id;
        public int gift_type;
        public Common.RpcDataVector<Rpcdata.GPair> obtain_items;

        public ItemGiftBagOpenNotify() : base(4011)
        {
            id = 0;
            gift_type = 0;
            obtain_items = new Common.RpcDataVector<Rpcdata.GPair>();
        }

        public override object Clone()
        {
            ItemGiftBagOpenNotify g = new ItemGiftBagOpenNotify();
            g.id = this.id;
            g.gift_type = this.gift_type;
            g.obtain_items = (Common.RpcDataVector<Rpcdata.GPair>)this.obtain_items.Clone();
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.id);
            os.marshal(this.gift_type);
            os.marshal(this.obtain_items);
            return os;
        }

        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.id = os.unmarshal_int();
            this.gift_type = os.unmarshal_int();
            // obtain_items is filled into the instance the constructor created, not replaced.
            os.unmarshal(this.obtain_items);
            return os;
        }
    }
}
