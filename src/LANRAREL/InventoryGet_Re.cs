/*
 * Reply of command type 4062 holding two inventories of Rpcdata.GInventory, items and baby_items,
 * after a leading retcode. Each inventory is followed by its int capacity, so the layout
 * alternates vector and int: items, capacity, baby_items, baby_capacity. Clone takes each vector
 * from its own Clone and copies the ints.
 */
namespace LANRAREL
{
    public class InventoryGet_Re : Command
    {
        public const int COMMAND_TYPE = 4062;
        public int retcode;
        public Common.RpcDataVector<Rpcdata.GInventory> items;
        public int capacity;
        public Common.RpcDataVector<Rpcdata.GInventory> baby_items;
        public int baby_capacity;

        public InventoryGet_Re() : base(4062)
        {
            retcode = 0;
            items = new Common.RpcDataVector<Rpcdata.GInventory>();
            capacity = 0;
            baby_items = new Common.RpcDataVector<Rpcdata.GInventory>();
            baby_capacity = 0;
        }

        public override object Clone()
        {
            InventoryGet_Re g = new InventoryGet_Re();
            g.retcode = this.retcode;
            g.items = (Common.RpcDataVector<Rpcdata.GInventory>)this.items.Clone();
            g.capacity = this.capacity;
            g.baby_items = (Common.RpcDataVector<Rpcdata.GInventory>)this.baby_items.Clone();
            g.baby_capacity = this.baby_capacity;
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.items);
            os.marshal(this.capacity);
            os.marshal(this.baby_items);
            os.marshal(this.baby_capacity);
            return os;
        }

        /// <summary>
        /// The two vectors are filled into the instances the constructor made, while the ints are
        /// assigned from the returned values. The read order matches marshal, so each capacity is
        /// read right after its own vector.
        /// </summary>
        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.retcode = os.unmarshal_int();
            os.unmarshal(this.items);
            this.capacity = os.unmarshal_int();
            os.unmarshal(this.baby_items);
            this.baby_capacity = os.unmarshal_int();
            return os;
        }
    }
}
