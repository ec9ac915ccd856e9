/*
 * Holds a message of seven fields that the constructor sets to zero or empty, Clone copies, and
 * marshal and unmarshal write and read in one fixed order. userid is a byte string, and Clone
 * calls its own Clone rather than sharing the reference. A receiver decodes correctly only if
 * unmarshal reads the same fields, in the same order and with the same types, that marshal wrote.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class OnlineAnnounce : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 4;

	//@{ variables
	public Octets userid;
	/// <summary>
	/// localsid is unsigned here, so marshal picks the uint overload and unmarshal must use
	/// unmarshal_uint to match it.
	/// </summary>
	public uint localsid;
	public int remain_time;
	public int zoneid;
	public int free_time_left;
	public int free_time_end;
	public sbyte isguest;
	//@} variables

	public OnlineAnnounce () 
		: base (4, 256, 101)
	{
		//@{ initialize
		userid = new Octets ();
		localsid = 0;
		remain_time = 0;
		zoneid = 0;
		free_time_left = 0;
		free_time_end = 0;
		isguest = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new OnlineAnnounce (){
			//@{ clone
			userid = (Octets)userid.Clone (),
			localsid = localsid,
			remain_time = remain_time,
			zoneid = zoneid,
			free_time_left = free_time_left,
			free_time_end = free_time_end,
			isguest = isguest
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (userid);
		os.marshal (localsid);
		os.marshal (remain_time);
		os.marshal (zoneid);
		os.marshal (free_time_left);
		os.marshal (free_time_end);
		os.marshal (isguest);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		userid = os.unmarshal_Octets ();
		localsid = os.unmarshal_uint();
		remain_time = os.unmarshal_int();
		zoneid = os.unmarshal_int();
		free_time_left = os.unmarshal_int();
		free_time_end = os.unmarshal_int();
		isguest = os.unmarshal_sbyte ();
		//@} unmarshal
		return os;
	}
};
};
