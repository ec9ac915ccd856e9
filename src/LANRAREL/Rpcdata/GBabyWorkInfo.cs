/*
 * Holds four collections followed by six scalar counters and times, serialized through an
 * OctetsStream. The vectors are written first and, on read, are filled in place through
 * os.unmarshal. The scalars are then read into their fields. Because the reads depend on the
 * vector objects already existing, the constructor's allocations are part of what makes unmarshal
 * work.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata {
public class GBabyWorkInfo : MarshalData 
{
	public IntVector work_exps;
	public ShortVector work_levels;
	public RpcDataVector<GPair> baby_rewards;
	public IntVector work_unlock_skills;
	public short today_work_num;
	public int reset_work_num_time;
	public int work_baby_level;
	public int work_type;
	public int work_start_time;
	public int work_end_time;

	/// <summary>
	/// Each vector is allocated here. unmarshal never reassigns these fields; it passes the
	/// existing objects to os.unmarshal to be filled.
	/// </summary>
	public GBabyWorkInfo()
	{
		work_exps = new IntVector();
		work_levels = new ShortVector();
		baby_rewards = new RpcDataVector<GPair>();
		work_unlock_skills = new IntVector();
		today_work_num = 0;
		reset_work_num_time = 0;
		work_baby_level = 0;
		work_type = 0;
		work_start_time = 0;
		work_end_time = 0;
	}

	/// <summary>
	/// Each vector goes through its own Clone and is cast back to its concrete type, so the copy
	/// holds separate vector objects. The six scalars are assigned directly.
	/// </summary>
	public override Object Clone()
	{
		GBabyWorkInfo o = new GBabyWorkInfo();
		o.work_exps = (IntVector)work_exps.Clone();
		o.work_levels = (ShortVector)work_levels.Clone();
		o.baby_rewards = (RpcDataVector<GPair>)baby_rewards.Clone();
		o.work_unlock_skills = (IntVector)work_unlock_skills.Clone();
		o.today_work_num = today_work_num;
		o.reset_work_num_time = reset_work_num_time;
		o.work_baby_level = work_baby_level;
		o.work_type = work_type;
		o.work_start_time = work_start_time;
		o.work_end_time = work_end_time;
		return o;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(work_exps);
		os.marshal(work_levels);
		os.marshal(baby_rewards);
		os.marshal(work_unlock_skills);
		os.marshal(today_work_num);
		os.marshal(reset_work_num_time);
		os.marshal(work_baby_level);
		os.marshal(work_type);
		os.marshal(work_start_time);
		os.marshal(work_end_time);
		return os;
	}

	/// <summary>
	/// The four vectors are read into the objects already held in the fields, in the same order
	/// marshal wrote them.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(work_exps);
		os.unmarshal(work_levels);
		os.unmarshal(baby_rewards);
		os.unmarshal(work_unlock_skills);
		// today_work_num is a short, so it is read with unmarshal_short. The remaining five
		// scalars are ints, read in the order they were written.
		today_work_num = os.unmarshal_short();
		reset_work_num_time = os.unmarshal_int();
		work_baby_level = os.unmarshal_int();
		work_type = os.unmarshal_int();
		work_start_time = os.unmarshal_int();
		work_end_time = os.unmarshal_int();
		return os;
	}
	
}
}
