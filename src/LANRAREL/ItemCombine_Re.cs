/*
 * Reply of command type 4030 made only of five ints: retcode, combineid, money, bindcash and
 * obtain_itemid. Because every field has the same width, a reordering in only one of marshal or
 * unmarshal would not fail to parse. It would silently swap values, for example putting money into
 * bindcash.
 */
namespace LANRAREL
{
    public class ItemCombine_Re : Command
    {
        public const int COMMAND_TYPE = 4030;
        public int retcode;
        public int combineid;
        public int money;
        public int bindcash;
        public int obtain_itemid;

        public ItemCombine_Re() : base(4030)
        {
            retcode = 0;
            combineid = 0;
            money = 0;
            bindcash = 0;
            obtain_itemid = 0;
        }

        public override object Clone()
        {
            ItemCombine_Re g = new ItemCombine_Re();
            g.retcode = this.retcode;
            g.combineid = this.combineid;
            g.money = this.money;
            g.bindcash = this.bindcash;
            g.obtain_itemid = this.obtain_itemid;
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.combineid);
            os.marshal(this.money);
            os.marshal(this.bindcash);
            os.marshal(this.obtain_itemid);
            return os;
        }

        /// <summary>
        /// Reads the five ints in marshal's order, which is the only thing that ties each value to
        /// its field.
        /// </summary>
        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.retcode = os.unmarshal_int();
            this.combineid = os.unmarshal_int();
            this.money = os.unmarshal_int();
            this.bindcash = os.unmarshal_int();
            this.obtain_itemid = os.unmarshal_int();
            return os;
        }
    }
}
