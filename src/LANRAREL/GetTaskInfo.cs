/*
 * Request of command type 1400 with no payload: marshal and unmarshal return the stream untouched,
 * and Clone just builds a new empty instance.
 */
namespace LANRAREL
{
    public class GetTaskInfo : Command
    {
        public const int COMMAND_TYPE = 1400;

        public GetTaskInfo() : base(1400)
        {
        }

        public override object Clone()
        {
            GetTaskInfo g = new GetTaskInfo();
            return g;
        }

        public override Common.OctetsStream marshal(Common.OctetsStream os)
        {
            return os;
        }

        public override Common.OctetsStream unmarshal(Common.OctetsStream os)
        {
            return os;
        }
    }
}
