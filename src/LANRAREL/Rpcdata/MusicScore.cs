 
/*
 * Pairs a song id and dance mode with a score, marshalling the three ints in the order mp3id,
 * dance_mode, score and unmarshalling them in that same order. Clone copies the three values into
 * a new instance.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class MusicScore : MarshalData 
	{
	    public int      mp3id;
	    public int      dance_mode;
	    public int      score;
		
		public MusicScore() 
		{
		    mp3id = 0;
		    dance_mode = 0;
		    score = 0;
		}

        public override object Clone()
        {
            return new MusicScore()
            {
                mp3id = mp3id,
                dance_mode = dance_mode,
                score = score
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(mp3id);
		    os.marshal(dance_mode);
		    os.marshal(score);
		    return os;
		}

		/// <summary>
		/// Overwrites every field from the stream, so no earlier values survive.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
		    mp3id = os.unmarshal_int();
		    dance_mode = os.unmarshal_int();
		    score = os.unmarshal_int();
		    return os;
		}
	}
}
