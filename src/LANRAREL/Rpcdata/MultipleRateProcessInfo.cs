 
/*
 * Carries the state of a rate-multiplier process as five values that marshal writes to an
 * OctetsStream and unmarshal reads back in the same sequence. Clone returns a separate object with
 * identical fields, and because every field is a value type the clone shares no references with
 * the source.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class MultipleRateProcessInfo : MarshalData 
	{
	    public int      dance_mode;
	    public int      multiple_rate_type;
	    public int      start_timestamp;
	    public int      end_timestamp;
	    /// <summary>
	    /// The only one-byte field, written last and read with unmarshal_sbyte after the four ints.
	    /// </summary>
	    public sbyte    process_state;
		
		public MultipleRateProcessInfo() 
		{
		    dance_mode = 0;
		    multiple_rate_type = 0;
		    start_timestamp = 0;
		    end_timestamp = 0;
		    process_state = 0;
		}

        public override object Clone()
        {
            return new MultipleRateProcessInfo()
            {
                dance_mode = dance_mode,
                multiple_rate_type = multiple_rate_type,
                start_timestamp = start_timestamp,
                end_timestamp = end_timestamp,
                process_state = process_state
            };
		}

		/// <summary>
		/// Returns the stream it was given, so the call can be chained or nested inside another
		/// type's marshal.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(dance_mode);
		    os.marshal(multiple_rate_type);
		    os.marshal(start_timestamp);
		    os.marshal(end_timestamp);
		    os.marshal(process_state);
		    return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
		    dance_mode = os.unmarshal_int();
		    multiple_rate_type = os.unmarshal_int();
		    start_timestamp = os.unmarshal_int();
		    end_timestamp = os.unmarshal_int();
		    process_state = os.unmarshal_sbyte();
		    return os;
		}
	}
}
