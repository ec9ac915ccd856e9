/*
 * Request of command type 4061 whose only payload is the int reserved1, which the constructor sets
 * to 0 and which marshal and unmarshal carry unchanged.
 */
namespace LANRAREL
{
    public class InventoryGet : Command
    {
        public const int COMMAND_TYPE = 4061;
        /// <summary>
        /// This field is still written and read, so dropping it changes the message layout for both
        /// sides.
        /// </summary>
        public int reserved1;

        public InventoryGet() : base(4061)
        {
            reserved1 = 0;
        }

        public override object Clone()
        {
            InventoryGet g = new InventoryGet();
            g.reserved1 = this.reserved1;
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.reserved1);
            return os;
        }

        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.reserved1 = os.unmarshal_int();
            return os;
        }
    }
}
