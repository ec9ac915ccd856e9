/*
 * Holds three ints, signup_status, reward_status and day, and serialises them in that order. All
 * fields are value types, so Clone is a plain field copy, and a fresh instance starts with all
 * three at zero.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class SignUpStatus : MarshalData
	{
		public int signup_status;
		public int reward_status;
		public int day;

		public SignUpStatus()
		{
			signup_status = 0;
			reward_status = 0;
			day = 0;
		}

		public override Object Clone()
		{
			SignUpStatus o = new SignUpStatus();
			o.signup_status = signup_status;
			o.reward_status = reward_status;
			o.day = day;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(signup_status);
			os.marshal(reward_status);
			os.marshal(day);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			signup_status = os.unmarshal_int();
			reward_status = os.unmarshal_int();
			day = os.unmarshal_int();
			return os;
		}
	}
}
