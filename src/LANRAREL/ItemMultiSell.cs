/*
 * Request of command type 4031 carrying a vector of Rpcdata.GPair entries in itemlist, followed by
 * pocket_type as a signed byte. The vector comes first on the wire, so pocket_type can be read
 * only after the whole list has been consumed.
 */
namespace LANRAREL
{
    public class ItemMultiSell : Command
    {
        public const int COMMAND_TYPE = 4031;
        public Common.RpcDataVector<Rpcdata.GPair> itemlist;
        public sbyte pocket_type;

        public ItemMultiSell() : base(4031)
        {
            itemlist = new Common.RpcDataVector<Rpcdata.GPair>();
            pocket_type = 0;
        }

        public override object Clone()
        {
            ItemMultiSell g = new ItemMultiSell();
            g.itemlist = (Common.RpcDataVector<Rpcdata.GPair>)this.itemlist.Clone();
            g.pocket_type = this.pocket_type;
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.itemlist);
            os.marshal(this.pocket_type);
            return os;
        }

        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            // itemlist is filled in place rather than replaced.
            os.unmarshal(this.itemlist);
            this.pocket_type = os.unmarshal_sbyte();
            return os;
        }
    }
}
