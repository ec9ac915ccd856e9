/*
 * A key/value pair of two ints that serializes key then value. For key 3 and value 7, marshal
 * writes 3 followed by 7, and unmarshal assigns the first int read to key and the second to value,
 * so the two calls must stay in this order.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GPair:MarshalData
    {
        public int  key; //变量
        public int  value; //值
        
        public GPair()
        {
            key = 0;
            value = 0;
        }
        
        
        public override object Clone()
        {
            GPair o = new GPair();
            o.key = key;
            o.value = value;
        	return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(key);
            os.marshal(value);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            key = os.unmarshal_int();
            value = os.unmarshal_int();
            return os;
        }
    }
}
