using System;
using LANRAREL.Common;

namespace LANRAREL
{
    // Automatically generated.  DO NOT EDIT!
    public class  ConsumeObtainThreeInfoNotify : Command
    {
        public  const int    COMMAND_TYPE       = 2841;
        public int id;
	public int total_consume;
	public int obtain_reward_nums;

        public ConsumeObtainThreeInfoNotify() : base(2841) {
		id = 0;
		total_consume = 0;
		obtain_reward_nums = 0;
	}

        public override Object Clone()
        {
            return new ConsumeObtainThreeInfoNotify(){id = id, total_consume = total_consume, obtain_reward_nums = obtain_reward_nums};
        }

        public override OctetsStream marshal(OctetsStream _os_)
        {
            _os_.marshal(id);
            _os_.marshal(total_consume);
            _os_.marshal(obtain_reward_nums);
            return _os_;
        }
        public override OctetsStream unmarshal(OctetsStream _os_)
        {
            id = _os_.unmarshal_int();
            total_consume = _os_.unmarshal_int();
            obtain_reward_nums = _os_.unmarshal_int();
            return _os_;
        }
    }
}
