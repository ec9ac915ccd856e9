 
/*
 * Represents a position as three float coordinates plus a one-byte direction, written and read in
 * the order x, y, z, dir. Clone copies the four values.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class PosInfo : MarshalData 
	{
	    public float    x;
	    public float    y;
	    public float    z;
	    /// <summary>
	    /// Unsigned byte, so direction is limited to 0 to 255; its unit is not defined in this
	    /// type.
	    /// </summary>
	    public byte     dir;
		
		public PosInfo() 
		{
		    x = 0;
		    y = 0;
		    z = 0;
		    dir = 0;
		}

        public override object Clone()
        {
            return new PosInfo()
            {
                x = x,
                y = y,
                z = z,
                dir = dir
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(x);
		    os.marshal(y);
		    os.marshal(z);
		    os.marshal(dir);
		    return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
		    x = os.unmarshal_float();
		    y = os.unmarshal_float();
		    z = os.unmarshal_float();
		    dir = os.unmarshal_byte();
		    return os;
		}
	}
}
