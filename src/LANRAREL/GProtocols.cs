/*
 * Defines message classes for the LANRAREL protocol layer, each deriving from Protocol and holding
 * public fields encoded positionally. Every class has a PROTOCOL_TYPE constant equal to the
 * literal its constructor passes first to the base, so the two must change together. Constructors
 * zero value fields and give each reference field a new empty object, and Clone builds a fresh
 * instance, copying value fields and cloning reference fields. Each marshal and unmarshal pair
 * must list the same fields in the same order and widths, since the calls pass only values, never
 * field names.
 */
namespace LANRAREL
{
	/// <summary>
	/// Reply carrying a retcode and an auth byte vector. Its base call passes 101 as the third
	/// argument, as do SendAddictionControl and both UndoDeleteRole classes; every other class here
	/// passes 1.
	/// </summary>
	public class SelectRole_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 71;

		public int retcode;
		public LANRAREL.Common.ByteVector auth;

		public SelectRole_Re() : base (71, 1024, 101)
		{
			retcode = 0;
			auth = new LANRAREL.Common.ByteVector();
		}

		public override object Clone()
		{
			// retcode is copied by value while auth takes the result of ByteVector.Clone, cast
			// back from object.
			return new SelectRole_Re() { retcode = retcode, auth = (LANRAREL.Common.ByteVector)auth.Clone() };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(auth);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			// Decodes into the ByteVector the field already holds instead of assigning a new one,
			// so whatever object auth refers to at this point is the one that receives the data.
			os.unmarshal(auth);
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Carries zoneid, roleid, rate, msg, a vector of GPair entries and an int localsid; roleid is
	/// its only 64-bit field.
	/// </summary>
	public class SendAddictionControl : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 557;

		public int zoneid;
		public long roleid;
		public int rate;
		public int msg;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GPair> data;
		public int localsid;

		public SendAddictionControl() : base (557, 512, 101)
		{
			zoneid = 0;
			roleid = 0;
			rate = 0;
			msg = 0;
			data = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GPair>();
			localsid = 0;
		}

		public override object Clone()
		{
			return new SendAddictionControl() { zoneid = zoneid, roleid = roleid, rate = rate, msg = msg, data = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GPair>)data.Clone(), localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(zoneid);
			os.marshal(roleid);
			os.marshal(rate);
			os.marshal(msg);
			// The GPair vector sits between msg and localsid on the wire, so localsid can only be
			// read after the whole vector has been consumed.
			os.marshal(data);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// Widths mirror marshal exactly: int, long, int, int, vector, int. Reading roleid with
			// unmarshal_int instead would misread every later field.
			zoneid = os.unmarshal_int();
			roleid = os.unmarshal_long();
			rate = os.unmarshal_int();
			msg = os.unmarshal_int();
			os.unmarshal(data);
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Pairs an int retcode with an Octets message, written and read in that order.
	/// </summary>
	public class ServerMessage : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 11;

		public int retcode;
		public LANRAREL.Common.Octets message;

		public ServerMessage() : base (11, 128, 1)
		{
			retcode = 0;
			message = new LANRAREL.Common.Octets();
		}

		public override object Clone()
		{
			return new ServerMessage() { retcode = retcode, message = (LANRAREL.Common.Octets)message.Clone() };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(message);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			// The Octets returned by unmarshal_Octets replaces the field, so the instance held
			// before is not filled; any other reference to that earlier object is left as it was.
			message = os.unmarshal_Octets();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Holds one SpeakerMsg and an int localsid; the SpeakerMsg is written with os.marshal and read
	/// back in place with os.unmarshal.
	/// </summary>
	public class SmallSpeaker : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 149;

		public LANRAREL.Rpcdata.SpeakerMsg message;
		public int localsid;

		public SmallSpeaker() : base (149, 1024, 1)
		{
			message = new LANRAREL.Rpcdata.SpeakerMsg();
			localsid = 0;
		}

		public override object Clone()
		{
			return new SmallSpeaker() { message = (LANRAREL.Rpcdata.SpeakerMsg)message.Clone(), localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(message);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(message);
			// localsid is read as int here, while classes such as StageGetRank read it as uint, so
			// the width follows each class rather than the field name.
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Carries a role, server and stage id, then two vectors, challenge_roles and ranks, then a
	/// uint localsid.
	/// </summary>
	public class StageFinishRankNotify : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8892;

		public long roleid;
		public int serverid;
		public int stageid;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleIdAndName> challenge_roles;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GStageRank> ranks;
		public uint localsid;

		public StageFinishRankNotify() : base (8892, 1024, 1)
		{
			roleid = 0;
			serverid = 0;
			stageid = 0;
			challenge_roles = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleIdAndName>();
			ranks = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GStageRank>();
			localsid = 0;
		}

		public override object Clone()
		{
			return new StageFinishRankNotify() { roleid = roleid, serverid = serverid, stageid = stageid, challenge_roles = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleIdAndName>)challenge_roles.Clone(), ranks = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GStageRank>)ranks.Clone(), localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(serverid);
			os.marshal(stageid);
			// The two vectors must keep this order on both sides: challenge_roles of RoleIdAndName
			// before ranks of GStageRank, because each is decoded as its own element type and
			// swapping them would read one list with the other's layout.
			os.marshal(challenge_roles);
			os.marshal(ranks);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			serverid = os.unmarshal_int();
			stageid = os.unmarshal_int();
			os.unmarshal(challenge_roles);
			os.unmarshal(ranks);
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Request layout of roleid, serverid, stageid, a one-byte rank_type and a uint localsid; its
	/// type 8893 lies between StageFinishRankNotify at 8892 and StageGetRank_Re at 8894.
	/// </summary>
	public class StageGetRank : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8893;

		public long roleid;
		public int serverid;
		public int stageid;
		public byte rank_type;
		public uint localsid;

		public StageGetRank() : base (8893, 128, 1)
		{
			roleid = 0;
			serverid = 0;
			stageid = 0;
			rank_type = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new StageGetRank() { roleid = roleid, serverid = serverid, stageid = stageid, rank_type = rank_type, localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(serverid);
			os.marshal(stageid);
			// rank_type is a byte, so it goes through the byte overload of marshal and comes back
			// through unmarshal_byte; values above 255 cannot be carried.
			os.marshal(rank_type);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			serverid = os.unmarshal_int();
			stageid = os.unmarshal_int();
			rank_type = os.unmarshal_byte();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Starts with retcode, repeats roleid, serverid, stageid and rank_type in the same order as
	/// StageGetRank, then adds the GStageRank vector before localsid.
	/// </summary>
	public class StageGetRank_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8894;

		public int retcode;
		public long roleid;
		public int serverid;
		public int stageid;
		public byte rank_type;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GStageRank> ranks;
		public uint localsid;

		public StageGetRank_Re() : base (8894, 1024, 1)
		{
			retcode = 0;
			roleid = 0;
			serverid = 0;
			stageid = 0;
			rank_type = 0;
			ranks = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GStageRank>();
			localsid = 0;
		}

		public override object Clone()
		{
			return new StageGetRank_Re() { retcode = retcode, roleid = roleid, serverid = serverid, stageid = stageid, rank_type = rank_type, ranks = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GStageRank>)ranks.Clone(), localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(serverid);
			os.marshal(stageid);
			os.marshal(rank_type);
			os.marshal(ranks);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// Decoding mirrors marshal: retcode first, the four repeated fields, the ranks vector
			// filled in place, and localsid as uint last.
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			serverid = os.unmarshal_int();
			stageid = os.unmarshal_int();
			rank_type = os.unmarshal_byte();
			os.unmarshal(ranks);
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Carries two 64-bit role ids, roleid and challenge_roleid, followed by a uint localsid, in
	/// that wire order.
	/// </summary>
	public class StageSendChallengeLetter : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8890;

		public long roleid;
		public long challenge_roleid;
		public uint localsid;

		public StageSendChallengeLetter() : base (8890, 256, 1)
		{
			roleid = 0;
			challenge_roleid = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new StageSendChallengeLetter() { roleid = roleid, challenge_roleid = challenge_roleid, localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(challenge_roleid);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			challenge_roleid = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Reply layout with a leading retcode; the long written after it is named sender_roleid,
	/// whereas the request's first long is named roleid.
	/// </summary>
	public class StageSendChallengeLetter_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8891;

		public int retcode;
		public long sender_roleid;
		public long challenge_roleid;
		public uint localsid;

		public StageSendChallengeLetter_Re() : base (8891, 256, 1)
		{
			retcode = 0;
			sender_roleid = 0;
			challenge_roleid = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new StageSendChallengeLetter_Re() { retcode = retcode, sender_roleid = sender_roleid, challenge_roleid = challenge_roleid, localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(sender_roleid);
			os.marshal(challenge_roleid);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			sender_roleid = os.unmarshal_long();
			challenge_roleid = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Carries an Octets userid, a uint localsid and a one-byte status; unlike most classes here,
	/// localsid is not last on the wire, since status follows it.
	/// </summary>
	public class StatusAnnounce : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 6;

		public LANRAREL.Common.Octets userid;
		public uint localsid;
		public byte status;

		public StatusAnnounce() : base (6, 256, 1)
		{
			userid = new LANRAREL.Common.Octets();
			localsid = 0;
			status = 0;
		}

		public override object Clone()
		{
			return new StatusAnnounce() { userid = (LANRAREL.Common.Octets)userid.Clone(), localsid = localsid, status = status };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(userid);
			os.marshal(localsid);
			os.marshal(status);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// userid is replaced by the returned Octets, and localsid must be read before status
			// to match marshal.
			userid = os.unmarshal_Octets();
			localsid = os.unmarshal_uint();
			status = os.unmarshal_byte();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Carries a long receiver id, an Octets receiver name, a Mail and an int localsid.
	/// </summary>
	public class SysPostMail : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 1205;

		public long receiverid;
		public LANRAREL.Common.Octets receivername;
		public LANRAREL.Rpcdata.Mail mail;
		public int localsid;

		public SysPostMail() : base (1205, 512, 1)
		{
			receiverid = 0;
			receivername = new LANRAREL.Common.Octets();
			mail = new LANRAREL.Rpcdata.Mail();
			localsid = 0;
		}

		public override object Clone()
		{
			return new SysPostMail() { receiverid = receiverid, receivername = (LANRAREL.Common.Octets)receivername.Clone(), mail = (LANRAREL.Rpcdata.Mail)mail.Clone(), localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(receiverid);
			os.marshal(receivername);
			os.marshal(mail);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// Mixes both decoding styles: receivername is replaced by the returned Octets, while
			// mail is decoded in place into the Mail the field already holds.
			receiverid = os.unmarshal_long();
			receivername = os.unmarshal_Octets();
			os.unmarshal(mail);
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Wire order differs from most classes here: localsid comes first, then retcode, then the
	/// receiver Octets.
	/// </summary>
	public class SysPostMail_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 1206;

		public int localsid;
		public int retcode;
		public LANRAREL.Common.Octets receiver;

		public SysPostMail_Re() : base (1206, 32, 1)
		{
			localsid = 0;
			retcode = 0;
			receiver = new LANRAREL.Common.Octets();
		}

		public override object Clone()
		{
			return new SysPostMail_Re() { localsid = localsid, retcode = retcode, receiver = (LANRAREL.Common.Octets)receiver.Clone() };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(retcode);
			os.marshal(receiver);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// Reads localsid before retcode; a decoder that assumed retcode first would swap the
			// two ints.
			localsid = os.unmarshal_int();
			retcode = os.unmarshal_int();
			receiver = os.unmarshal_Octets();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Holds one SystemMsg and an int localsid, the same shape as SmallSpeaker but with a different
	/// message type and type number 155.
	/// </summary>
	public class SystemMessage : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 155;

		public LANRAREL.Rpcdata.SystemMsg message;
		public int localsid;

		public SystemMessage() : base (155, 1024, 1)
		{
			message = new LANRAREL.Rpcdata.SystemMsg();
			localsid = 0;
		}

		public override object Clone()
		{
			return new SystemMessage() { message = (LANRAREL.Rpcdata.SystemMsg)message.Clone(), localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(message);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(message);
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Carries a role id and name, a signed-byte gender, an int notice, two parameters (para1 as
	/// int, para2 as Octets) and an int localsid.
	/// </summary>
	public class SystemNotify : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 165;

		public long roleid;
		public LANRAREL.Common.Octets rolename;
		public sbyte gender;
		public int notice;
		public int para1;
		public LANRAREL.Common.Octets para2;
		public int localsid;

		public SystemNotify() : base (165, 1024, 1)
		{
			roleid = 0;
			rolename = new LANRAREL.Common.Octets();
			gender = 0;
			notice = 0;
			para1 = 0;
			para2 = new LANRAREL.Common.Octets();
			localsid = 0;
		}

		public override object Clone()
		{
			return new SystemNotify() { roleid = roleid, rolename = (LANRAREL.Common.Octets)rolename.Clone(), gender = gender, notice = notice, para1 = para1, para2 = (LANRAREL.Common.Octets)para2.Clone(), localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(rolename);
			os.marshal(gender);
			os.marshal(notice);
			os.marshal(para1);
			os.marshal(para2);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// Both Octets fields, rolename and para2, are replaced by the values unmarshal_Octets
			// returns, and gender is read with unmarshal_sbyte so it comes back as a signed byte.
			roleid = os.unmarshal_long();
			rolename = os.unmarshal_Octets();
			gender = os.unmarshal_sbyte();
			notice = os.unmarshal_int();
			para1 = os.unmarshal_int();
			para2 = os.unmarshal_Octets();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Request layout of tableid, rangestart, rangeend, a long roleid, an sbyte zone and a uint
	/// localsid; rangestart and rangeend are plain ints sent as the caller set them.
	/// </summary>
	public class TopTableGet : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8201;

		public int tableid;
		public int rangestart;
		public int rangeend;
		public long roleid;
		public sbyte zone;
		public uint localsid;

		public TopTableGet() : base (8201, 32, 1)
		{
			tableid = 0;
			rangestart = 0;
			rangeend = 0;
			roleid = 0;
			zone = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new TopTableGet() { tableid = tableid, rangestart = rangestart, rangeend = rangeend, roleid = roleid, zone = zone, localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(tableid);
			os.marshal(rangestart);
			os.marshal(rangeend);
			os.marshal(roleid);
			// zone is an sbyte and so goes through the sbyte overload of marshal; TopTableGet_Re
			// carries a zone of the same type.
			os.marshal(zone);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			tableid = os.unmarshal_int();
			rangestart = os.unmarshal_int();
			rangeend = os.unmarshal_int();
			roleid = os.unmarshal_long();
			zone = os.unmarshal_sbyte();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Reply carrying the table id and range, maxsize, selfrank and selfoldrank, an sbyte zone, a
	/// GTopItem vector and a uint localsid, in that order.
	/// </summary>
	public class TopTableGet_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8202;

		public int tableid;
		public int rangestart;
		public int rangeend;
		public int maxsize;
		public int selfrank;
		public int selfoldrank;
		public sbyte zone;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GTopItem> items;
		public uint localsid;

		public TopTableGet_Re() : base (8202, 16384, 1)
		{
			tableid = 0;
			rangestart = 0;
			rangeend = 0;
			maxsize = 0;
			selfrank = 0;
			selfoldrank = 0;
			zone = 0;
			items = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GTopItem>();
			localsid = 0;
		}

		public override object Clone()
		{
			return new TopTableGet_Re() { tableid = tableid, rangestart = rangestart, rangeend = rangeend, maxsize = maxsize, selfrank = selfrank, selfoldrank = selfoldrank, zone = zone, items = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.GTopItem>)items.Clone(), localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(tableid);
			os.marshal(rangestart);
			os.marshal(rangeend);
			os.marshal(maxsize);
			os.marshal(selfrank);
			os.marshal(selfoldrank);
			os.marshal(zone);
			os.marshal(items);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// The six leading ints are read in the order tableid, rangestart, rangeend, maxsize,
			// selfrank, selfoldrank, then zone as sbyte, items in place and localsid as uint;
			// reordering any of them on one side only would misread the rest.
			tableid = os.unmarshal_int();
			rangestart = os.unmarshal_int();
			rangeend = os.unmarshal_int();
			maxsize = os.unmarshal_int();
			selfrank = os.unmarshal_int();
			selfoldrank = os.unmarshal_int();
			zone = os.unmarshal_sbyte();
			os.unmarshal(items);
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Carries a long roleid, a uint localsid and an int server_id; localsid sits between the other
	/// two on the wire, not at the end.
	/// </summary>
	public class UndoDeleteRole : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 88;

		public long roleid;
		public uint localsid;
		public int server_id;

		public UndoDeleteRole() : base (88, 32, 101)
		{
			roleid = 0;
			localsid = 0;
			server_id = 0;
		}

		public override object Clone()
		{
			return new UndoDeleteRole() { roleid = roleid, localsid = localsid, server_id = server_id };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(localsid);
			os.marshal(server_id);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			server_id = os.unmarshal_int();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Reply layout of retcode, roleid and a uint localsid, with no server_id.
	/// </summary>
	public class UndoDeleteRole_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 89;

		public int retcode;
		public long roleid;
		public uint localsid;

		public UndoDeleteRole_Re() : base (89, 32, 101)
		{
			retcode = 0;
			roleid = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new UndoDeleteRole_Re() { retcode = retcode, roleid = roleid, localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Carries a long roleid, the card number as Octets and an int loginip, with no localsid field.
	/// </summary>
	public class UseGiftCard : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 10012;

		public long roleid;
		public LANRAREL.Common.Octets cardnumber;
		public int loginip;

		public UseGiftCard() : base (10012, 64, 1)
		{
			roleid = 0;
			cardnumber = new LANRAREL.Common.Octets();
			loginip = 0;
		}

		public override object Clone()
		{
			return new UseGiftCard() { roleid = roleid, cardnumber = (LANRAREL.Common.Octets)cardnumber.Clone(), loginip = loginip };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(cardnumber);
			os.marshal(loginip);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			// cardnumber is replaced by the returned Octets and must be read between roleid and
			// loginip, exactly where marshal wrote it.
			cardnumber = os.unmarshal_Octets();
			loginip = os.unmarshal_int();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Reply layout: retcode, roleid, cardnumber, card_type and card_parenttype, a single GPair
	/// obtain_items and a uint localsid.
	/// </summary>
	public class UseGiftCard_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 10013;

		public int retcode;
		public long roleid;
		public LANRAREL.Common.Octets cardnumber;
		public int card_type;
		public int card_parenttype;
		/// <summary>
		/// Declared as one GPair, not an RpcDataVector of them as in SendAddictionControl.
		/// </summary>
		public LANRAREL.Rpcdata.GPair obtain_items;
		public uint localsid;

		public UseGiftCard_Re() : base (10013, 4096, 1)
		{
			retcode = 0;
			roleid = 0;
			cardnumber = new LANRAREL.Common.Octets();
			card_type = 0;
			card_parenttype = 0;
			obtain_items = new LANRAREL.Rpcdata.GPair();
			localsid = 0;
		}

		public override object Clone()
		{
			return new UseGiftCard_Re() { retcode = retcode, roleid = roleid, cardnumber = (LANRAREL.Common.Octets)cardnumber.Clone(), card_type = card_type, card_parenttype = card_parenttype, obtain_items = (LANRAREL.Rpcdata.GPair)obtain_items.Clone(), localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(cardnumber);
			os.marshal(card_type);
			os.marshal(card_parenttype);
			os.marshal(obtain_items);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			roleid = os.unmarshal_long();
			cardnumber = os.unmarshal_Octets();
			card_type = os.unmarshal_int();
			card_parenttype = os.unmarshal_int();
			// obtain_items is decoded in place into the GPair the field already holds.
			os.unmarshal(obtain_items);
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Carries fourteen fields, written in declaration order: five Octets (userid, token, response,
	/// agent, unique_device_identity), an sbyte fatigue and eight ints.
	/// </summary>
	public class WebResponse : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 1000;

		public int server_id;
		public LANRAREL.Common.Octets userid;
		public LANRAREL.Common.Octets token;
		public int appid;
		public LANRAREL.Common.Octets response;
		public int timestamp;
		public int melvotix_userid;
		public int from_zone;
		public int from_aid;
		public sbyte fatigue;
		public LANRAREL.Common.Octets agent;
		public LANRAREL.Common.Octets unique_device_identity;
		public int os_type;
		public int localsid;

		public WebResponse() : base (1000, 256, 1)
		{
			server_id = 0;
			userid = new LANRAREL.Common.Octets();
			token = new LANRAREL.Common.Octets();
			appid = 0;
			response = new LANRAREL.Common.Octets();
			timestamp = 0;
			melvotix_userid = 0;
			from_zone = 0;
			from_aid = 0;
			fatigue = 0;
			agent = new LANRAREL.Common.Octets();
			unique_device_identity = new LANRAREL.Common.Octets();
			os_type = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			// Copies the eight ints and fatigue directly and replaces each of the five Octets
			// fields with the result of its own Clone.
			return new WebResponse() { server_id = server_id, userid = (LANRAREL.Common.Octets)userid.Clone(), token = (LANRAREL.Common.Octets)token.Clone(), appid = appid, response = (LANRAREL.Common.Octets)response.Clone(), timestamp = timestamp, melvotix_userid = melvotix_userid, from_zone = from_zone, from_aid = from_aid, fatigue = fatigue, agent = (LANRAREL.Common.Octets)agent.Clone(), unique_device_identity = (LANRAREL.Common.Octets)unique_device_identity.Clone(), os_type = os_type, localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(server_id);
			os.marshal(userid);
			os.marshal(token);
			os.marshal(appid);
			os.marshal(response);
			os.marshal(timestamp);
			os.marshal(melvotix_userid);
			os.marshal(from_zone);
			os.marshal(from_aid);
			os.marshal(fatigue);
			os.marshal(agent);
			os.marshal(unique_device_identity);
			os.marshal(os_type);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// Every Octets field is replaced by unmarshal_Octets rather than filled in place, and
			// each read matches the width marshal wrote: the int fields through unmarshal_int and
			// fatigue through unmarshal_sbyte.
			server_id = os.unmarshal_int();
			userid = os.unmarshal_Octets();
			token = os.unmarshal_Octets();
			appid = os.unmarshal_int();
			response = os.unmarshal_Octets();
			timestamp = os.unmarshal_int();
			melvotix_userid = os.unmarshal_int();
			from_zone = os.unmarshal_int();
			from_aid = os.unmarshal_int();
			fatigue = os.unmarshal_sbyte();
			agent = os.unmarshal_Octets();
			unique_device_identity = os.unmarshal_Octets();
			os_type = os.unmarshal_int();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Reply layout of retcode, server_id, userid, token and localsid; here userid is an int,
	/// whereas WebResponse carries userid as Octets, so the two are read with different calls.
	/// </summary>
	public class WebResponse_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 1001;

		public int retcode;
		public int server_id;
		public int userid;
		public LANRAREL.Common.Octets token;
		public int localsid;

		public WebResponse_Re() : base (1001, 256, 1)
		{
			retcode = 0;
			server_id = 0;
			userid = 0;
			token = new LANRAREL.Common.Octets();
			localsid = 0;
		}

		public override object Clone()
		{
			return new WebResponse_Re() { retcode = retcode, server_id = server_id, userid = userid, token = (LANRAREL.Common.Octets)token.Clone(), localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(server_id);
			os.marshal(userid);
			os.marshal(token);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			server_id = os.unmarshal_int();
			userid = os.unmarshal_int();
			token = os.unmarshal_Octets();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Carries only a long roleid and a uint localsid.
	/// </summary>
	public class WebTouchRewardNotify : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8980;

		public long roleid;
		public uint localsid;

		public WebTouchRewardNotify() : base (8980, 1024, 1)
		{
			roleid = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new WebTouchRewardNotify() { roleid = roleid, localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
namespace LANRAREL
{
	/// <summary>
	/// Carries a long roleid, an int roomid and an int localsid, read back in the same order.
	/// </summary>
	public class WedRoomInvite : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 7101;

		public long roleid;
		public int roomid;
		public int localsid;

		public WedRoomInvite() : base (7101, 32, 1)
		{
			roleid = 0;
			roomid = 0;
			localsid = 0;
		}

		public override object Clone()
		{
			return new WedRoomInvite() { roleid = roleid, roomid = roomid, localsid = localsid };
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(roomid);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			roleid = os.unmarshal_long();
			roomid = os.unmarshal_int();
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
