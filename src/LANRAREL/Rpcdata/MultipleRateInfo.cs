 
/*
 * Holds one rate-multiplier entry and converts it to and from an OctetsStream. marshal writes the
 * five fields in declaration order, and unmarshal reads them back in the same order with matching
 * types, so the two methods must change together. Clone builds a separate instance with the same
 * values.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class MultipleRateInfo : MarshalData 
	{
	    /// <summary>
	    /// Declared as sbyte here, so it goes through the sbyte overload of os.marshal, while the
	    /// field of the same name in MultipleRateProcessInfo is an int and uses the int overload.
	    /// </summary>
	    public sbyte    multiple_rate_type;
	    public sbyte    is_lover_dance_mode;
	    public float    multiple_rate;
	    public int      start_timestamp;
	    public int      end_timestamp;
		
		public MultipleRateInfo() 
		{
		    multiple_rate_type = 0;
		    is_lover_dance_mode = 0;
		    multiple_rate = 0;
		    start_timestamp = 0;
		    end_timestamp = 0;
		}

        public override object Clone()
        {
            return new MultipleRateInfo()
            {
                multiple_rate_type = multiple_rate_type,
                is_lover_dance_mode = is_lover_dance_mode,
                multiple_rate = multiple_rate,
                start_timestamp = start_timestamp,
                end_timestamp = end_timestamp
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(multiple_rate_type);
		    os.marshal(is_lover_dance_mode);
		    os.marshal(multiple_rate);
		    os.marshal(start_timestamp);
		    os.marshal(end_timestamp);
		    return os;
		}

		/// <summary>
		/// Reads sbyte, sbyte, float, int, int in exactly the order marshal wrote them; reordering
		/// one side alone would shift every later field.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
		    multiple_rate_type = os.unmarshal_sbyte();
		    is_lover_dance_mode = os.unmarshal_sbyte();
		    multiple_rate = os.unmarshal_float();
		    start_timestamp = os.unmarshal_int();
		    end_timestamp = os.unmarshal_int();
		    return os;
		}
	}
}
