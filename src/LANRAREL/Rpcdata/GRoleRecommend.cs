/*
 * Carries two Octets codes, two int amounts and an sbyte mask. It is cloned field by field and
 * serialized in the order invationcode, invitedcode, invation_cash, reward_bind_cash, mask.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GRoleRecommend:MarshalData
    {
        public Octets invationcode;
        public Octets invitedcode;
        public int invation_cash;
        public int reward_bind_cash;
        public sbyte mask;

        public GRoleRecommend()
        {
            invationcode = new Octets();
            invitedcode = new Octets();
            invation_cash = 0;
            reward_bind_cash = 0;
            mask = 0;
        }
        
        
        public override object Clone()
        {
            GRoleRecommend o = new GRoleRecommend();
            // Both code fields go through Octets.Clone; the two ints and mask are value types and
            // are copied directly.
            o.invationcode = (Octets)invationcode.Clone();
            o.invitedcode = (Octets)invitedcode.Clone();
            o.invation_cash = invation_cash;
            o.reward_bind_cash = reward_bind_cash;
            o.mask = mask;
            return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            // The two variable-length codes are written first, so the numeric fields sit after
            // them and cannot be located without decoding both Octets.
            os.marshal(invationcode);
            os.marshal(invitedcode);
            os.marshal(invation_cash);
            os.marshal(reward_bind_cash);
            os.marshal(mask);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            invationcode = os.unmarshal_Octets();
            invitedcode = os.unmarshal_Octets();
            invation_cash = os.unmarshal_int();
            reward_bind_cash = os.unmarshal_int();
            // mask is read as a signed byte, matching the sbyte overload that marshal used.
            mask = os.unmarshal_sbyte();
            return os;
        }
    }
}
