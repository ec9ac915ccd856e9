/*
 * Reply of command type 4064 repeating the request's new_capacity and pocket_type after a leading
 * retcode, with the same int and signed byte widths. Clone copies the three value fields directly.
 */
namespace LANRAREL
{
    public class InventoryEnlarge_Re : Command
    {
        public const int COMMAND_TYPE = 4064;
        public int retcode;
        public int new_capacity;
        public sbyte pocket_type;

        public InventoryEnlarge_Re() : base(4064)
        {
            retcode = 0;
            new_capacity = 0;
            pocket_type = 0;
        }

        public override object Clone()
        {
            InventoryEnlarge_Re g = new InventoryEnlarge_Re();
            g.retcode = this.retcode;
            g.new_capacity = this.new_capacity;
            g.pocket_type = this.pocket_type;
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.new_capacity);
            os.marshal(this.pocket_type);
            return os;
        }

        /// <summary>
        /// Reads retcode, new_capacity and pocket_type in exactly the order marshal writes them, so
        /// a change to one method needs the same change in the other.
        /// </summary>
        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.retcode = os.unmarshal_int();
            this.new_capacity = os.unmarshal_int();
            this.pocket_type = os.unmarshal_sbyte();
            return os;
        }
    }
}
