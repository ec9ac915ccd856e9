 
/*
 * Records a dancer's role id, name and score for a song, serialized in that order through an
 * OctetsStream. Clone gives the copy a rolename obtained from Octets.Clone instead of the same
 * reference.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class MusicTopDancer : MarshalData 
	{
	    public long     roleid;
	    public Octets   rolename;
	    public int      score;
		
		public MusicTopDancer() 
		{
		    roleid = 0;
		    rolename = new Octets();
		    score = 0;
		}

        public override object Clone()
        {
            return new MusicTopDancer()
            {
                roleid = roleid,
                rolename = (Octets)rolename.Clone(),
                score = score
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(roleid);
		    os.marshal(rolename);
		    os.marshal(score);
		    return os;
		}

		/// <summary>
		/// The Octets returned by unmarshal_Octets replaces the instance the constructor created,
		/// rather than being read into it.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
		    roleid = os.unmarshal_long();
		    rolename = os.unmarshal_Octets();
		    score = os.unmarshal_int();
		    return os;
		}
	}
}
