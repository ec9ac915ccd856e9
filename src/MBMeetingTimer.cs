/*
 * Counts down the meeting time left. Trigger takes the end value from
 * FriendMatchManager.GetRoomCount, and Update compares it with the manager's GetServerTime,
 * redrawing hours and minutes once per second until the time runs out.
 */
using UnityEngine;
using System;
using Metadata;

/// <summary>
/// Timer.
/// 实际上就是10，9，8，7。。。0
/// </summary>
public class MBMeetingTimer : MonoBehaviour 
{
	/// <summary>
	/// Starts from the config value, but Update overwrites it every frame from the end value.
	/// </summary>
	private int _remainTime = Config.Item<FriendCenterConfig>().meetContinueTime;			// 剩余倒计时时间
	private bool _bStart = false;			// 开始计时
	private UILabel _labelTime;
	// 每轮开始记录的服务器时间
	private int _endTime;
	// 上次服务器剩余时间更新的时间
	private float _lastUpdateTime;
	private string _timeStr;
	
	public void Trigger()
	{		
		_labelTime = transform.Find("Label_1time").GetComponent<UILabel>();
		// The value returned by GetRoomCount is used as the end time, in the same units as
		// GetServerTime.
		_endTime = ActivityControllers.FriendMatchManager.GetInstance().GetRoomCount();
		_lastUpdateTime = Time.time-1;
		_bStart = true;
		
	}
	
	public void Stop()
	{
		// Clears the stored end value, so a later Trigger with no new value sets the end to 0 and
		// stops on the first Update.
		ActivityControllers.FriendMatchManager.GetInstance().SetRoomCount(0);
		_bStart = false;
	}
	
	void Awake()
	{
		FriendCenterConfig FC_config = Config.Item<FriendCenterConfig>();
		_timeStr = FC_config.timeStr;
		Trigger();	
	}
	
	void Update() 
	{
		if (_bStart == false)
			return;

		// For example, an end of 1000 and a server time of 990 give 11.
		_remainTime = _endTime - ActivityControllers.FriendMatchManager.GetInstance().GetServerTime() +1; // 不显示0这个数值，所以+1
		// 未结束
		if (_remainTime > 0)
		{
			if ((Time.time-_lastUpdateTime) >= 1.0f)
			{
        		int hour  = Mathf.FloorToInt(_remainTime / 3600);
        	    int minute  = Mathf.FloorToInt((_remainTime % 3600) / 60);
				_labelTime.text = String.Format(_timeStr, hour, minute);
                _lastUpdateTime+=1.0f;
			}
		}
		// 活动结束
		else
		{
			Stop();			
		}
	}
}
