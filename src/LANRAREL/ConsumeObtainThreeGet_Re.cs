using System;
using LANRAREL.Common;

namespace LANRAREL
{
    // Automatically generated.  DO NOT EDIT!
    public class  ConsumeObtainThreeGet_Re : Command
    {
        public  const int    COMMAND_TYPE       = 2837;
        public int retcode;
	public int id;
	public int activity_id;
	public int total_consume;
	public int obtain_reward_nums;

        public ConsumeObtainThreeGet_Re() : base(2837) {
            	retcode = 0;
		id = 0;
		activity_id = 0;
		total_consume = 0;
		obtain_reward_nums = 0;
	}

        public override Object Clone()
        {
            return new ConsumeObtainThreeGet_Re(){retcode = retcode, id = id, activity_id = activity_id, total_consume = total_consume, obtain_reward_nums = obtain_reward_nums};
        }

        public override OctetsStream marshal(OctetsStream _os_)
        {
            _os_.marshal(retcode);
            _os_.marshal(id);
            _os_.marshal(activity_id);
            _os_.marshal(total_consume);
            _os_.marshal(obtain_reward_nums);
            return _os_;
        }
        public override OctetsStream unmarshal(OctetsStream _os_)
        {
            retcode = _os_.unmarshal_int();
            id = _os_.unmarshal_int();
            activity_id = _os_.unmarshal_int();
            total_consume = _os_.unmarshal_int();
            obtain_reward_nums = _os_.unmarshal_int();
            return _os_;
        }
    }
}
