/*
 * Request of command type 4029 carrying one int, combineid, which marshal writes, unmarshal reads
 * and Clone copies.
 */
namespace LANRAREL
{
    public class ItemCombine : Command
    {
        public const int COMMAND_TYPE = 4029;
        /// <summary>
        /// The 4030 reply also carries a combineid int, right after its retcode.
        /// </summary>
        public int combineid;

        public ItemCombine() : base(4029)
        {
            combineid = 0;
        }

        public override object Clone()
        {
            ItemCombine g = new ItemCombine();
            g.combineid = this.combineid;
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.combineid);
            return os;
        }

        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.combineid = os.unmarshal_int();
            return os;
        }
    }
}
