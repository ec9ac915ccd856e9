using System;
using LANRAREL.Common;

namespace LANRAREL
{
    // Automatically generated.  DO NOT EDIT!
    public class  ConsumeObtainTwoGet_Re : Command
    {
        public  const int    COMMAND_TYPE       = 2835;
        public int retcode;
	public int id;
	public int activity_id;

	public int today_consume;
	public int obtain_reward_mask;

        public ConsumeObtainTwoGet_Re() : base(2835) {
            	retcode = 0;
		id = 0;
		activity_id = 0;
		today_consume = 0;
		obtain_reward_mask = 0;
	}

        public override Object Clone()
        {
            return new ConsumeObtainTwoGet_Re(){retcode = retcode, id = id, activity_id = activity_id, today_consume = today_consume, obtain_reward_mask = obtain_reward_mask};
        }

        public override OctetsStream marshal(OctetsStream _os_)
        {
            _os_.marshal(retcode);
            _os_.marshal(id);
            _os_.marshal(activity_id);
            _os_.marshal(today_consume);
            _os_.marshal(obtain_reward_mask);
            return _os_;
        }
        public override OctetsStream unmarshal(OctetsStream _os_)
        {
            retcode = _os_.unmarshal_int();
            id = _os_.unmarshal_int();
            activity_id = _os_.unmarshal_int();
            today_consume = _os_.unmarshal_int();
            obtain_reward_mask = _os_.unmarshal_int();
            return _os_;
        }
    }
}
