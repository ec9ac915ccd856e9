/*
 * Defines a message of a long senderid, three byte strings (receivername, title and content), a
 * MailItem vector called attachs, and an integer localsid. The constructor creates each byte
 * string and the vector empty, and Clone takes each one's own Clone. marshal and unmarshal share
 * one order.
 */
using LANRAREL.Rpcdata;
using LANRAREL.Common;

namespace LANRAREL
{
public class PostMail : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 1203;

	//@{ variables
	public long senderid;
	public Octets receivername;
	public Octets title;
	public Octets content;
	public RpcDataVector<MailItem> attachs;
	public int localsid;
	//@} variables

	public PostMail () 
		: base (1203, 512, 1)
	{
		//@{ initialize
		senderid = 0;
		receivername = new Octets ();
		title = new Octets ();
		content = new Octets ();
		attachs = new RpcDataVector<MailItem> ();
		localsid = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PostMail (){
			//@{ clone
			senderid = senderid,
			receivername = (Octets)receivername.Clone (),
			title = (Octets)title.Clone (),
			content = (Octets)content.Clone (),
			attachs = (RpcDataVector<MailItem>)attachs.Clone (),
			localsid = localsid
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (senderid);
		os.marshal (receivername);
		os.marshal (title);
		os.marshal (content);
		os.marshal (attachs);
		os.marshal (localsid);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		senderid = os.unmarshal_long();
		receivername = os.unmarshal_Octets ();
		title = os.unmarshal_Octets ();
		content = os.unmarshal_Octets ();
		// attachs is filled in place through os.unmarshal instead of being assigned, so it needs
		// the vector the constructor made. localsid here is a signed int.
		os.unmarshal (attachs);
		localsid = os.unmarshal_int();
		//@} unmarshal
		return os;
	}
};
};
