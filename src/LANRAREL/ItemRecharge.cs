/*
 * Request of command type 4013 carrying pos and index as ints, slot as a signed byte, and
 * currency_type and pocket_type as unsigned bytes. The three one-byte fields differ in signedness,
 * so each unmarshal call must match its field: slot uses unmarshal_sbyte and the other two use
 * unmarshal_byte.
 */
namespace LANRAREL
{
    public class ItemRecharge : Command
    {
        public const int COMMAND_TYPE = 4013;
        public int pos;
        public int index;
        /// <summary>
        /// As an sbyte, slot holds -128 to 127. For example, (sbyte)200 yields -56 in an unchecked
        /// context.
        /// </summary>
        public sbyte slot;
        public byte currency_type;
        public byte pocket_type;

        public ItemRecharge() : base(4013)
        {
            pos = 0;
            index = 0;
            slot = 0;
            currency_type = 0;
            pocket_type = 0;
        }

        public override object Clone()
        {
            ItemRecharge g = new ItemRecharge();
            g.pos = this.pos;
            g.index = this.index;
            g.slot = this.slot;
            g.currency_type = this.currency_type;
            g.pocket_type = this.pocket_type;
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.pos);
            os.marshal(this.index);
            os.marshal(this.slot);
            os.marshal(this.currency_type);
            os.marshal(this.pocket_type);
            return os;
        }

        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.pos = os.unmarshal_int();
            this.index = os.unmarshal_int();
            this.slot = os.unmarshal_sbyte();
            this.currency_type = os.unmarshal_byte();
            this.pocket_type = os.unmarshal_byte();
            return os;
        }
    }
}
