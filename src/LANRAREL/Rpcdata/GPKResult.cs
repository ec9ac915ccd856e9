/*
 * Bundles a role's long roleid with a byte result and four int values: pkexp, pklevel, pkgoal and
 * pkstar. Clone copies each field directly, and marshal and unmarshal pass the six fields through
 * an OctetsStream in the same fixed order.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GPKResult:MarshalData
    {
        public long  roleid; //主角色id
        public byte  result; //开启状态：socialconfig.x5data
        public int  pkexp; //经验
        public int  pklevel; //等级
        public int  pkgoal; //我的积分
        public int  pkstar; //ys_pk_star.xls ID
        
        public GPKResult()
        {
            roleid = 0;
            result = 0;
            pkexp = 0;
            pklevel = 0;
            pkgoal = 0;
            pkstar = 0;
        }
        
        
        public override object Clone()
        {
            GPKResult o = new GPKResult();
            o.roleid = roleid;
            o.result = result;
            o.pkexp = pkexp;
            o.pklevel = pklevel;
            o.pkgoal = pkgoal;
            o.pkstar = pkstar;
        	return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(result);
            os.marshal(pkexp);
            os.marshal(pklevel);
            os.marshal(pkgoal);
            os.marshal(pkstar);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            roleid = os.unmarshal_long();
            // result is a byte on both sides. Changing its declared type would also change which
            // marshal overload writes it, which would break any reader still using unmarshal_byte.
            result = os.unmarshal_byte();
            pkexp = os.unmarshal_int();
            pklevel = os.unmarshal_int();
            pkgoal = os.unmarshal_int();
            pkstar = os.unmarshal_int();
            return os;
        }
    }
}
