/*
 * Request of command type 4063 carrying new_capacity as an int and pocket_type as a signed byte,
 * in that order.
 */
namespace LANRAREL
{
    public class InventoryEnlarge : Command
    {
        public const int COMMAND_TYPE = 4063;
        public int new_capacity;
        /// <summary>
        /// Declared sbyte, so its values range from -128 to 127, and unmarshal reads it with
        /// unmarshal_sbyte. Several other messages here declare a field of the same name as byte
        /// instead.
        /// </summary>
        public sbyte pocket_type;

        public InventoryEnlarge() : base(4063)
        {
            new_capacity = 0;
            pocket_type = 0;
        }

        public override object Clone()
        {
            InventoryEnlarge g = new InventoryEnlarge();
            g.new_capacity = this.new_capacity;
            g.pocket_type = this.pocket_type;
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.new_capacity);
            os.marshal(this.pocket_type);
            return os;
        }

        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.new_capacity = os.unmarshal_int();
            this.pocket_type = os.unmarshal_sbyte();
            return os;
        }
    }
}
