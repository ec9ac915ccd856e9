/*
 * Reply of command type 1028 for the 1027 request. It carries retcode, totalroom, rangestart and
 * rangeend as ints, then a vector of Rpcdata.RoomBriefInfo entries. The vector is written last,
 * after all four ints, and is read back from the same position.
 */
namespace LANRAREL
{
    public class HallRoomList_Re : Command
    {
        public const int COMMAND_TYPE = 1028;
        public int retcode;
        public int totalroom;
        public int rangestart;
        public int rangeend;
        /// <summary>
        /// Created empty in the constructor. unmarshal writes into this existing instance, so the
        /// field has to be set when unmarshal is called.
        /// </summary>
        public Common.RpcDataVector<Rpcdata.RoomBriefInfo> list;

        public HallRoomList_Re() : base(1028)
        {
            retcode = 0;
            totalroom = 0;
            rangestart = 0;
            rangeend = 0;
            list = new Common.RpcDataVector<Rpcdata.RoomBriefInfo>();
        }

        public override object Clone()
        {
            HallRoomList_Re g = new HallRoomList_Re();
            g.retcode = this.retcode;
            g.totalroom = this.totalroom;
            g.rangestart = this.rangestart;
            g.rangeend = this.rangeend;
            // The list is taken from its own Clone and cast back to the vector type, not assigned
            // directly as the ints are.
            g.list = (Common.RpcDataVector<Rpcdata.RoomBriefInfo>)this.list.Clone();
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.totalroom);
            os.marshal(this.rangestart);
            os.marshal(this.rangeend);
            os.marshal(this.list);
            return os;
        }

        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.retcode = os.unmarshal_int();
            this.totalroom = os.unmarshal_int();
            this.rangestart = os.unmarshal_int();
            this.rangeend = os.unmarshal_int();
            os.unmarshal(this.list);
            return os;
        }
    }
}
