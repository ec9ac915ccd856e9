 
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	/// <summary>
	/// Brief duel opponent; gender is a single unsigned byte on the wire.
	/// </summary>
	public class PVPPKPlayerBrief : MarshalData 
	{
	    public long     roleid;
	    public byte     gender;
	    public Octets   name;
	    public int      level;
		
		public PVPPKPlayerBrief() 
		{
		    roleid = (long)0;
		    gender = (byte)0;
		    name = new Octets();
		    level = (int)0;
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
		    // Long, byte, length-prefixed name, int; the byte gender sits before the name here,
		    // unlike PVPPKUnitBrief.
		    os.marshal(roleid);
		    os.marshal(gender);
		    os.marshal(name);
		    os.marshal(level);
		    return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
		    // Read order mirrors marshal.
		    roleid = (long)os.unmarshal_long();
		    gender = (byte)os.unmarshal_byte();
		    name = os.unmarshal_Octets();
		    level = (int)os.unmarshal_int();
		    return os;
		}
	}
}
