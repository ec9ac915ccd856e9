/*
 * Defines message type 8602, carrying roleid; six byte fields city, gender, marriage, vip, age and
 * online; and an int localsid. All fields are value types, so Clone copies each one, and
 * marshal/unmarshal use one order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FindQualifiedFriends : Protocol
	{
		public const int PROTOCOL_TYPE = 8602; //protocol constant
		public long roleid;
		public byte city;
		public byte gender;
		public byte marriage;
		public byte vip;
		/// <summary>
		/// age is a byte, so its values run from 0 to 255.
		/// </summary>
		public byte age;
		public byte online;
		public int localsid;

		// The constructor of protocol
 		public FindQualifiedFriends() : base(PROTOCOL_TYPE, 128, 1) 
		{
			roleid = 0;
			city = 0;
			gender = 0;
			marriage = 0;
			vip = 0;
			age = 0;
			online = 0;
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FindQualifiedFriends _Protocol_ = new FindQualifiedFriends();
			_Protocol_.roleid = roleid;
			_Protocol_.city = city;
			_Protocol_.gender = gender;
			_Protocol_.marriage = marriage;
			_Protocol_.vip = vip;
			_Protocol_.age = age;
			_Protocol_.online = online;
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(roleid);
			// The six bytes are written back to back in this order. Because they share a type,
			// reordering on only one side would decode without error but put values in the wrong
			// fields.
			_Os_.marshal(city);
			_Os_.marshal(gender);
			_Os_.marshal(marriage);
			_Os_.marshal(vip);
			_Os_.marshal(age);
			_Os_.marshal(online);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			roleid = _Os_.unmarshal_long();
			city = _Os_.unmarshal_byte();
			gender = _Os_.unmarshal_byte();
			marriage = _Os_.unmarshal_byte();
			vip = _Os_.unmarshal_byte();
			age = _Os_.unmarshal_byte();
			online = _Os_.unmarshal_byte();
			localsid = _Os_.unmarshal_int();
			return _Os_;
		}

	}
}
