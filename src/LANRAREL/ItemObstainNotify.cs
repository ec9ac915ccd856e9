/*
 * Notification of command type 4006 describing one item. It carries seven ints (id, expire_date,
 * create_date, count, slot_count, pos, proctype), an Octets content and a trailing pocket_type
 * byte. Because the seven ints have the same width, an order mismatch between marshal and
 * unmarshal would go unnoticed while swapping dates, counts or positions. Clone copies the value
 * fields and takes content from its own Clone.
 */
namespace LANRAREL
{
    public class ItemObstainNotify : Command
    {
        public const int COMMAND_TYPE = 4006;
        public int id;
        public int expire_date;
        public int create_date;
        public int count;
        public int slot_count;
        public int pos;
        public int proctype;
        /// <summary>
        /// In unmarshal this field is replaced by the Octets object that unmarshal_Octets returns,
        /// rather than filled in place as the vectors in other messages are.
        /// </summary>
        public Common.Octets content;
        public byte pocket_type;

        public ItemObstainNotify() : base(4006)
        {
            id = 0;
            expire_date = 0;
            create_date = 0;
            count = 0;
            slot_count = 0;
            pos = 0;
            proctype = 0;
            content = new Common.Octets();
            pocket_type = 0;
        }

        public override object Clone()
        {
            ItemObstainNotify g = new ItemObstainNotify();
            g.id = this.id;
            g.expire_date = this.expire_date;
            g.create_date = this.create_date;
            g.count = this.count;
            g.slot_count = this.slot_count;
            g.pos = this.pos;
            g.proctype = this.proctype;
            g.content = (Common.Octets)this.content.Clone();
            g.pocket_type = this.pocket_type;
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.id);
            os.marshal(this.expire_date);
            os.marshal(this.create_date);
            os.marshal(this.count);
            os.marshal(this.slot_count);
            os.marshal(this.pos);
            os.marshal(this.proctype);
            os.marshal(this.content);
            os.marshal(this.pocket_type);
            return os;
        }

        /// <summary>
        /// Reads the seven ints in marshal's order, then content, then pocket_type as an unsigned
        /// byte.
        /// </summary>
        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.id = os.unmarshal_int();
            this.expire_date = os.unmarshal_int();
            this.create_date = os.unmarshal_int();
            this.count = os.unmarshal_int();
            this.slot_count = os.unmarshal_int();
            this.pos = os.unmarshal_int();
            this.proctype = os.unmarshal_int();
            this.content = os.unmarshal_Octets();
            this.pocket_type = os.unmarshal_byte();
            return os;
        }
    }
}
