/*
 * Reply of command type 4014 returning retcode, pos, expire_date, an is_trial flag and
 * pocket_type. is_trial is a signed byte and pocket_type an unsigned byte, and marshal and
 * unmarshal keep that order.
 */
namespace LANRAREL
{
    public class ItemRecharge_Re : Command
    {
        public const int COMMAND_TYPE = 4014;
        public int retcode;
        public int pos;
        public int expire_date;
        /// <summary>
        /// Declared sbyte rather than bool, so it is written and read as one signed byte, and any
        /// value from -128 to 127 can arrive.
        /// </summary>
        public sbyte is_trial;
        public byte pocket_type;

        public ItemRecharge_Re() : base(4014)
        {
            retcode = 0;
            pos = 0;
            expire_date = 0;
            is_trial = 0;
            pocket_type = 0;
        }

        public override object Clone()
        {
            ItemRecharge_Re g = new ItemRecharge_Re();
            g.retcode = this.retcode;
            g.pos = this.pos;
            g.expire_date = this.expire_date;
            g.is_trial = this.is_trial;
            g.pocket_type = this.pocket_type;
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.pos);
            os.marshal(this.expire_date);
            os.marshal(this.is_trial);
            os.marshal(this.pocket_type);
            return os;
        }

        /// <summary>
        /// The three ints come first, then the two one-byte fields, matching the order marshal
        /// writes.
        /// </summary>
        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.retcode = os.unmarshal_int();
            this.pos = os.unmarshal_int();
            this.expire_date = os.unmarshal_int();
            this.is_trial = os.unmarshal_sbyte();
            this.pocket_type = os.unmarshal_byte();
            return os;
        }
    }
}
