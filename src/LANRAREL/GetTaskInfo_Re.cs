/*
 * Reply of command type 1401, one above the request type 1400, carrying retcode followed by a
 * Rpcdata.TaskInfo state. Both directions use the order retcode, then state.
 */
namespace LANRAREL
{
    public class GetTaskInfo_Re : Command
    {
        public const int COMMAND_TYPE = 1401;
        public int retcode;
        public Rpcdata.TaskInfo state;

        public GetTaskInfo_Re() : base(1401)
        {
            retcode = 0;
            state = new Rpcdata.TaskInfo();
        }

        public override object Clone()
        {
            GetTaskInfo_Re g = new GetTaskInfo_Re();
            g.retcode = this.retcode;
            g.state = (Rpcdata.TaskInfo)this.state.Clone();
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.state);
            return os;
        }

        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            this.retcode = os.unmarshal_int();
            // state is filled in place, so it relies on the instance the constructor created
            // rather than receiving a new object.
            os.unmarshal(this.state);
            return os;
        }
    }
}
