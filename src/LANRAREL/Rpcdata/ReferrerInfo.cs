 
/*
 * Holds referrer credit figures: total_value, used_value and max_convert_id, marshalled and
 * unmarshalled in that order. Clone copies the three values.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class ReferrerInfo : MarshalData 
	{
	    /// <summary>
	    /// The type does not relate used_value to total_value; both are sent exactly as set.
	    /// </summary>
	    public int      total_value;
	    public int      used_value;
	    /// <summary>
	    /// A short, written after the two ints and read back with unmarshal_short.
	    /// </summary>
	    public short    max_convert_id;
		
		public ReferrerInfo() 
		{
		    total_value = 0;
		    used_value = 0;
		    max_convert_id = 0;
		}

        public override object Clone()
        {
            return new ReferrerInfo()
            {
                total_value = total_value,
                used_value = used_value,
                max_convert_id = max_convert_id
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(total_value);
		    os.marshal(used_value);
		    os.marshal(max_convert_id);
		    return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
		    total_value = os.unmarshal_int();
		    used_value = os.unmarshal_int();
		    max_convert_id = os.unmarshal_short();
		    return os;
		}
	}
}
