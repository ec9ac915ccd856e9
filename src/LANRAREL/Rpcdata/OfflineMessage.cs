 
/*
 * Wraps a chat message with the name of its recipient for transport over an OctetsStream, writing
 * toname before message. Clone clones both the name and the nested ChatMsg.
 */
using System.Net.Sockets;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class OfflineMessage : MarshalData 
	{
	    public Octets   toname;
	    public ChatMsg  message;
		
		public OfflineMessage() 
		{
		    toname = new Octets();
		    message = new ChatMsg();
		}

        public override object Clone()
        {
            return new OfflineMessage()
            {
                toname = (Octets)toname.Clone(),
                message = (ChatMsg)message.Clone()
            };
		}

		public override OctetsStream marshal(OctetsStream os)
		{
		    os.marshal(toname);
		    os.marshal(message);
		    return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
		    toname = os.unmarshal_Octets();
		    // message is read in place through os.unmarshal into the ChatMsg the constructor
		    // created, unlike toname, which is reassigned.
		    os.unmarshal(message);
		    return os;
		}
	}
}
