/*
 * Reply message carrying a session id and a server time value, encoded to and decoded from an
 * OctetsStream in one fixed field order.
 */
namespace LANRAREL
{
    public class GetServerTime_Re : LANRAREL.IO.Protocol
    {
        public const int PROTOCOL_TYPE = 201;
        public int localsid;
        public uint servertime;

        public GetServerTime_Re()
            : base(201, 32, 1)
        {
            localsid = 0;
            servertime = 0;
        }

        public override object Clone()
        {
            return new GetServerTime_Re { localsid = localsid, servertime = servertime };
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            // Writes localsid and then servertime, and unmarshal must read them back in exactly
            // this order.
            os.marshal(localsid);
            os.marshal(servertime);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            localsid = os.unmarshal_int();
            servertime = os.unmarshal_uint();
            return os;
        }
    }
}
