/*
 * Defines message type 1201, with localsid, retcode and a MailBox. It passes 81920000 to the base
 * constructor, the largest such size argument in these files.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FetchMail_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 1201; //protocol constant
		public int localsid;
		public int retcode;
		public MailBox mailbox;

		// The constructor of protocol
 		public FetchMail_Re() : base(PROTOCOL_TYPE, 81920000, 1) 
		{
			localsid = 0;
			retcode = 0;
			mailbox = new MailBox();
		}
		
		// Clone
		public override object Clone()
		{
			FetchMail_Re _Protocol_ = new FetchMail_Re();
			_Protocol_.localsid = localsid;
			_Protocol_.retcode = retcode;
			_Protocol_.mailbox = (MailBox)mailbox.Clone();
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			// Here localsid goes first, before retcode, unlike the messages that write it last;
			// unmarshal follows this same order.
			_Os_.marshal(localsid);
			_Os_.marshal(retcode);
			_Os_.marshal(mailbox);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			localsid = _Os_.unmarshal_int();
			retcode = _Os_.unmarshal_int();
			// mailbox is decoded into the existing MailBox.
			_Os_.unmarshal(mailbox);
			return _Os_;
		}

	}
}
