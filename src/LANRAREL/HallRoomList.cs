/*
 * Request of command type 1027 with five fields, written as two bytes (idle, category) followed by
 * three ints (subcategory, rangestart, rangeend). marshal and unmarshal share this order. Clone
 * copies all five values, which are all value types.
 */
namespace LANRAREL
{
    public class HallRoomList : Command
    {
        public const int COMMAND_TYPE = 1027;
        public byte idle;
        public byte category;
        public int subcategory;
        public int rangestart;
        public int rangeend;

        public HallRoomList() : base(1027)
        {
            idle = 0;
            category = 0;
            subcategory = 0;
            rangestart = 0;
            rangeend = 0;
        }

        public override object Clone()
        {
            HallRoomList g = new HallRoomList();
            g.idle = this.idle;
            g.category = this.category;
            g.subcategory = this.subcategory;
            g.rangestart = this.rangestart;
            g.rangeend = this.rangeend;
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.idle);
            os.marshal(this.category);
            os.marshal(this.subcategory);
            os.marshal(this.rangestart);
            os.marshal(this.rangeend);
            return os;
        }

        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            // idle and category are read with unmarshal_byte, which matches their byte
            // declarations. These reads must stay byte-width to line up with what marshal writes
            // for them.
            this.idle = os.unmarshal_byte();
            this.category = os.unmarshal_byte();
            this.subcategory = os.unmarshal_int();
            this.rangestart = os.unmarshal_int();
            this.rangeend = os.unmarshal_int();
            return os;
        }
    }
}
