/*
 * Request of command type 4067 carrying a single int id, which marshal writes, unmarshal reads and
 * Clone copies.
 */
namespace LANRAREL
{
    public class InventoryDesignActive : Command
    {
        public const int COMMAND_TYPE = 4067;
        /// <summary>
        /// The 4068 reply carries an int of the same name, written after its retcode.
        /// </summary>
        public int id;

        public InventoryDesignActive() : base(4067)
        {
            id = 0;
        }

        public override object Clone()
        {
            InventoryDesignActive g = new InventoryDesignActive();
            g.id = this.id;
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.id);
            return os;
        }

        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.id = os.unmarshal_int();
            return os;
        }
    }
}
