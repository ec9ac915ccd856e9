/*
 * Counts down to the next daily meet stage. Trigger picks the next stage start from the config's
 * stage table, and Update redraws hours and minutes once per second with the config's format
 * string until that start is reached. Awake reads the format before calling Trigger, because
 * Update needs it.
 */
using UnityEngine;
using System;

/// <summary>
/// Timer.
/// 实际上就是10，9，8，7。。。0
/// </summary>
public class MBMeetWaitStartTimer : MonoBehaviour 
{
	private bool _bStart = false;			// 开始计时
	private UILabel _labelTime;
	
	// 每轮开始记录的服务器时间
	private int _remainTime;
	private float _lastUpdateTime;
	private int _endTime;
	private string _timeStr;
	
	public void Trigger()
	{
		_labelTime = transform.Find("Label_1time").GetComponent<UILabel>();

		// find meet timestamp config
		int seconds = 0;
		Metadata.FriendCenterConfig.MeetTimeStage[] stages = Metadata.Config.Item<Metadata.FriendCenterConfig>().meetTimeStages;
		int curTime = convertCurServerTime();
		for (int i = 0; i < stages.Length; i++)
		{
			// This is the start of the current day (time minus its remainder of 86400) plus the
			// stage's begin hour; for example, at 10 h into the day with stages at 8, 12 and 20,
			// the 12 h stage is picked, 2 h ahead.
			seconds = curTime - curTime%86400+stages[i].beginTime*60*60;
			
			// The first stage in array order that is still ahead is taken; with an empty table,
			// seconds stays 0 and the timer stops on the first Update.
			if (curTime < seconds) break;
			
			// 今天的阶段都已过, 取第二天的第一个阶段
			if (i == stages.Length - 1)
			{
				seconds = curTime - curTime%86400+86400+stages[0].beginTime*60*60;
				break;
			}
		}
		_endTime = seconds;
		// The +1 matches Update's own formula, so the value at trigger time is one second above
		// the exact gap.
		_remainTime = seconds-curTime+1;
		_lastUpdateTime = Time.time-1;
		
		_bStart = true;
	}
	
	int convertCurServerTime()
	{
		// The result equals the server timestamp plus eight hours (28800 seconds), so the day
		// boundaries in Trigger are taken in that shifted time.
		DateTime universalTime = new DateTime(1970, 1, 1, 8, 0, 0);
		DateTime now = universalTime.Add(TimeSpan.FromSeconds(Game.Instance.CurrentTimeServer));
		int _seconds = (int)(now - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
		return _seconds;
	}
	
	public void Stop()
	{
		_bStart = false;
	}
	
	void Awake()
	{
		Metadata.FriendCenterConfig FC_config = Metadata.Config.Item<Metadata.FriendCenterConfig>();
		_timeStr = FC_config.timeStr;
		
		Trigger();	
	}
	
	void Update() 
	{		
		if (_bStart == false)
			return;
		
		_remainTime = _endTime-convertCurServerTime()+1;
		if (_remainTime > 0)
		{
			if ((Time.time-_lastUpdateTime) >= 1.0f)
			{
				// For example, a remainder of 7201 shows 2 hours and 0 minutes; seconds are not
				// shown.
				int hour  = Mathf.FloorToInt(_remainTime / 3600);
            	int minute  = Mathf.FloorToInt((_remainTime % 3600)/60);
            	_labelTime.text = string.Format(_timeStr, hour,minute);
                _lastUpdateTime+=1.0f;
			}
		}
		else
		{
			Stop();
		}
	}
}
