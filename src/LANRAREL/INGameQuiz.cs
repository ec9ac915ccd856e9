/*
 * Defines four quiz-term messages, each a Protocol subclass that copies its public fields in
 * Clone, writes them to an OctetsStream in marshal and reads them back in the same order in
 * unmarshal. QuizTermListGet carries localsid and roleid. QuizTermListGet_Re puts a retcode before
 * those two ids and ends with a vector of CQuizHistoryInfo records. QuizTermBeginNotify and
 * QuizTermFinishNotify each carry term_id followed by two more ints. The classes share no state.
 */
using System;
using LANRAREL.Rpcdata;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{


public class QuizTermListGet : Protocol
{
	/// <summary>
	/// The constructor passes this same literal to the base class, so a change here must be made
	/// there too.
	/// </summary>
	public const int PROTOCOL_TYPE = 9216;

#region pdef

	public int localsid;
	public long roleid;

#endregion

	public QuizTermListGet() : base(9216, 256, 1)
	{
		localsid = 0;
		roleid = 0L;
	}

	public override Object Clone()
	{
		QuizTermListGet proto = new QuizTermListGet();
		proto.localsid = localsid;
		proto.roleid = roleid;
		return proto;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		// localsid (int) is written before roleid (long), and unmarshal reads them in this order
		// and with these types; any mismatch shifts every later read.
		os.marshal(localsid);
		os.marshal(roleid);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		localsid = os.unmarshal_int();
		roleid = os.unmarshal_long();
		return os;
	}

#region rpcgen

#endregion
}


public class QuizTermListGet_Re : Protocol
{
	public const int PROTOCOL_TYPE = 9217;

#region pdef

	public int retcode;
	public int localsid;
	public long roleid;
	public RpcDataVector<CQuizHistoryInfo> term_infos;

#endregion

	public QuizTermListGet_Re() : base(9217, 1200000, 1)
	{
		retcode = 0;
		localsid = 0;
		roleid = 0L;
		term_infos = new RpcDataVector<CQuizHistoryInfo>();
	}

	public override Object Clone()
	{
		QuizTermListGet_Re proto = new QuizTermListGet_Re();
		proto.retcode = retcode;
		proto.localsid = localsid;
		proto.roleid = roleid;
		// term_infos is the only reference-type field, so it is cloned rather than assigned; the
		// value-type fields are copied directly.
		proto.term_infos = (RpcDataVector<CQuizHistoryInfo>)term_infos.Clone();
		return proto;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(retcode);
		os.marshal(localsid);
		os.marshal(roleid);
		// The vector is written last, after the three fixed-size fields.
		os.marshal(term_infos);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		retcode = os.unmarshal_int();
		localsid = os.unmarshal_int();
		roleid = os.unmarshal_long();
		// No result is assigned to term_infos, so the decoded records go into the instance created
		// by the constructor.
		os.unmarshal(term_infos);
		return os;
	}

#region rpcgen

#endregion
}


public class QuizTermBeginNotify : Protocol
{
	public const int PROTOCOL_TYPE = 9213;

#region pdef

	public int term_id;
	public int buy_end_time;
	public int finish_time;

#endregion

	public QuizTermBeginNotify() : base(9213, 256, 1)
	{
		term_id = 0;
		buy_end_time = 0;
		finish_time = 0;
	}

	public override Object Clone()
	{
		QuizTermBeginNotify proto = new QuizTermBeginNotify();
		proto.term_id = term_id;
		proto.buy_end_time = buy_end_time;
		proto.finish_time = finish_time;
		return proto;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		// The three ints go out as term_id, buy_end_time, finish_time, and unmarshal reads them
		// back in that order.
		os.marshal(term_id);
		os.marshal(buy_end_time);
		os.marshal(finish_time);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		term_id = os.unmarshal_int();
		buy_end_time = os.unmarshal_int();
		finish_time = os.unmarshal_int();
		return os;
	}

#region rpcgen

#endregion
}


public class QuizTermFinishNotify : Protocol
{
	public const int PROTOCOL_TYPE = 9214;

#region pdef

	public int term_id;
	public int primary_votes;
	public int second_votes;

#endregion

	public QuizTermFinishNotify() : base(9214, 120000, 1)
	{
		term_id = 0;
		primary_votes = 0;
		second_votes = 0;
	}

	public override Object Clone()
	{
		QuizTermFinishNotify proto = new QuizTermFinishNotify();
		proto.term_id = term_id;
		proto.primary_votes = primary_votes;
		proto.second_votes = second_votes;
		return proto;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		// The order is term_id, primary_votes, second_votes, and unmarshal below must match it.
		os.marshal(term_id);
		os.marshal(primary_votes);
		os.marshal(second_votes);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		term_id = os.unmarshal_int();
		primary_votes = os.unmarshal_int();
		second_votes = os.unmarshal_int();
		return os;
	}

#region rpcgen

#endregion
}


} // LANRAREL
