 
/*
 * Summarizes a PVP player as role id, gender, name and level, serialized in that order. Clone
 * duplicates name through Octets.Clone so the two objects don't hold the same reference; the other
 * fields are plain values.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class PVPPKPlayerBrief : MarshalData 
	{
	    public long     roleid;
	    /// <summary>
	    /// Unsigned, written through the byte overload and read with unmarshal_byte.
	    /// </summary>
	    public byte     gender;
	    public Octets   name;
	    public int      level;
		
		public PVPPKPlayerBrief() 
		{
		    roleid = 0;
		    gender = 0;
		    name = new Octets();
		    level = 0;
		}

        public override object Clone()
        {
            return new PVPPKPlayerBrief()
            {
                roleid = roleid,
                gender = gender,
                name = (Octets)name.Clone(),
                level = level
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(roleid);
		    os.marshal(gender);
		    os.marshal(name);
		    os.marshal(level);
		    return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
		    roleid = os.unmarshal_long();
		    gender = os.unmarshal_byte();
		    name = os.unmarshal_Octets();
		    level = os.unmarshal_int();
		    return os;
		}
	}
}
