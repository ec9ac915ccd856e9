/*
 * Reply of command type 4066 that has the request's id and detail fields, with a retcode placed
 * before them. Because retcode comes first, the reply cannot be read with the request's unmarshal:
 * the int read as id would be the retcode.
 */
namespace LANRAREL
{
    public class InventoryDesignSave_Re : Command
    {
        public const int COMMAND_TYPE = 4066;
        public int retcode;
        public int id;
        public Common.IntVector detail;

        public InventoryDesignSave_Re() : base(4066)
        {
            retcode = 0;
            id = 0;
            detail = new Common.IntVector();
        }

        public override object Clone()
        {
            InventoryDesignSave_Re g = new InventoryDesignSave_Re();
            g.retcode = this.retcode;
            g.id = this.id;
            g.detail = (Common.IntVector)this.detail.Clone();
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.id);
            os.marshal(this.detail);
            return os;
        }

        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.retcode = os.unmarshal_int();
            this.id = os.unmarshal_int();
            // detail is filled into the instance made by the constructor.
            os.unmarshal(this.detail);
            return os;
        }
    }
}
