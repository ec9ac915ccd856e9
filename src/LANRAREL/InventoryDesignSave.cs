/*
 * Request of command type 4065 carrying an int id and a Common.IntVector detail, written in that
 * order. Clone copies the id and takes detail from its own Clone. unmarshal fills the existing
 * detail vector rather than assigning a new one.
 */
namespace LANRAREL
{
    public class InventoryDesignSave : Command
    {
        public const int COMMAND_TYPE = 4065;
        public int id;
        public Common.IntVector detail;

        public InventoryDesignSave() : base(4065)
        {
            id = 0;
            detail = new Common.IntVector();
        }

        public override object Clone()
        {
            InventoryDesignSave g = new InventoryDesignSave();
            g.id = this.id;
            g.detail = (Common.IntVector)this.detail.Clone();
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.id);
            os.marshal(this.detail);
            return os;
        }

        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.id = os.unmarshal_int();
            os.unmarshal(this.detail);
            return os;
        }
    }
}
