/*
 * Reply of command type 4032 carrying retcode, two Rpcdata.GPair vectors named currencylist and
 * itemsell_fails, and a trailing signed pocket_type. The two vectors have the same element type.
 * If their order differed between marshal and unmarshal, the data would still parse, but each list
 * would end up in the other field.
 */
namespace LANRAREL
{
    public class ItemMultiSell_Re : Command
    {
        public const int COMMAND_TYPE = 4032;
        public int retcode;
        public Common.RpcDataVector<Rpcdata.GPair> currencylist;
        public Common.RpcDataVector<Rpcdata.GPair> itemsell_fails;
        public sbyte pocket_type;

        public ItemMultiSell_Re() : base(4032)
        {
            retcode = 0;
            currencylist = new Common.RpcDataVector<Rpcdata.GPair>();
            itemsell_fails = new Common.RpcDataVector<Rpcdata.GPair>();
            pocket_type = 0;
        }

        public override object Clone()
        {
            ItemMultiSell_Re g = new ItemMultiSell_Re();
            g.retcode = this.retcode;
            g.currencylist = (Common.RpcDataVector<Rpcdata.GPair>)this.currencylist.Clone();
            g.itemsell_fails = (Common.RpcDataVector<Rpcdata.GPair>)this.itemsell_fails.Clone();
            g.pocket_type = this.pocket_type;
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.currencylist);
            os.marshal(this.itemsell_fails);
            os.marshal(this.pocket_type);
            return os;
        }

        /// <summary>
        /// Fills both vectors into the constructor's instances. pocket_type is read with
        /// unmarshal_sbyte, the same width it is declared and written with.
        /// </summary>
        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.retcode = os.unmarshal_int();
            os.unmarshal(this.currencylist);
            os.unmarshal(this.itemsell_fails);
            this.pocket_type = os.unmarshal_sbyte();
            return os;
        }
    }
}
