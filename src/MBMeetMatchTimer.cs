/// <summary>
/// Timer.
/// 实际上就是10，9，8，7。。。0
/// </summary>

using UnityEngine;

public class MBMeetMatchTimer : MonoBehaviour 
{
	private bool _bStart = false;			// 开始计时
	private UILabel _labelSecond;
	// 每轮开始记录的服务器时间
	private int _endTime;
	// 距离结束的剩余时间
	private int _remainTime;
	// 上次服务器剩余时间更新的时间
	private float _lastUpdateTime;
	
	public void Trigger()
	{
		_labelSecond = transform.Find("Label_countDown").GetComponent<UILabel>();

		// find meet timestamp config
		int interval = Metadata.Config.Item<Metadata.FriendCenterConfig>().meetMatchWaitTime;
		// The end is fixed in server seconds at trigger time, and Update recomputes the remainder
		// from the server clock each frame instead of decrementing it.
		_endTime = Game.Instance.CurrentTimeServer + interval;
		_remainTime = interval;
		// Backdating by one second makes the first Update redraw the label at once.
		_lastUpdateTime = Time.time-1;
		
		_bStart = true;
	}
	
	public void Stop()
	{
		_bStart = false;
	}
	
	void Awake()
	{
		Trigger();	
	}
	
	void Update() 
	{		
		if (_bStart == false)
			return;

		// With a wait of 10, the label starts at 11 and the last value shown is 1; once the server
		// clock passes the end, the remainder reaches 0 and the timer stops.
		_remainTime = _endTime - Game.Instance.CurrentTimeServer + 1; // 不显示0这个数值，所以+1
		if (_remainTime > 0)
		{
			if ((Time.time-_lastUpdateTime) >= 1.0f)
			{
				// Only the seconds part is shown, so a remainder of 75 displays 15.
				int second  = Mathf.FloorToInt(_remainTime % 60);
				_labelSecond.text = second.ToString();
                // Advancing by exactly one second, not to Time.time, keeps redraws on a one-second
                // grid.
                _lastUpdateTime+=1.0f;
			}
		}
		else
		{
			// Stopping first makes the notification fire once; the controller is told only if it
			// is registered.
			Stop();
			// 如果匹配时间没有找到
			ActivityControllers.FriendCenterController motaCenter = UIControllerManager.GetUIController<ActivityControllers.FriendCenterController>("UIFriendCenterController");
            if (null != motaCenter)
            {
                motaCenter.NotifyMeetMatchTimer();
            }
		}
	}
}
