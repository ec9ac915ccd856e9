/*
 * Request of command type 4001 carrying oper as a byte, pos as an int and pocket_type as a byte.
 * All three are value fields, so Clone copies them directly. marshal and unmarshal use the same
 * byte, int, byte order.
 */
namespace LANRAREL
{
    public class ItemActivate : Command
    {
        public const int COMMAND_TYPE = 4001;
        public byte oper;
        public int pos;
        /// <summary>
        /// Unsigned here and read with unmarshal_byte, unlike the sbyte pocket_type in
        /// InventoryEnlarge and ItemMultiSell.
        /// </summary>
        public byte pocket_type;

        public ItemActivate() : base(4001)
        {
            oper = 0;
            pos = 0;
            pocket_type = 0;
        }

        public override object Clone()
        {
            ItemActivate g = new ItemActivate();
            g.oper = this.oper;
            g.pos = this.pos;
            g.pocket_type = this.pocket_type;
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.oper);
            os.marshal(this.pos);
            os.marshal(this.pocket_type);
            return os;
        }

        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.oper = os.unmarshal_byte();
            this.pos = os.unmarshal_int();
            this.pocket_type = os.unmarshal_byte();
            return os;
        }
    }
}
