/*
 * Shows the time left until the wait room's close time as minutes and seconds, redrawn at most
 * once a second from server time. At zero it hides itself and shows a confirm popup with the
 * configured text, and either button sends a room leave while a wait room still exists. Awake runs
 * Trigger.
 */
using UnityEngine;

public class MBMarryRoomCountDown : MonoBehaviour
{
    private bool Start;
    private UILabel Label_Minutes;
    private UILabel Label_Second;
    private int RemainTime;

    private float _lastUpdateTime;
    private int _endTime;
    public void Trigger()
    {
        Label_Minutes = transform.Find("Label_timeNumber1").GetComponent<UILabel>();
        Label_Second = transform.Find("Label_timeNumber3").GetComponent<UILabel>();
        var roomWedInfo = Gameplay.WaitRoomWorld.Instance().RoomInfo();
        if (roomWedInfo != null)
        {
            _endTime = roomWedInfo.close_time;
            // The extra second is the same offset Update uses: close_time 1000 at server time 880
            // gives 121, shown as 2 and 1.
            RemainTime = roomWedInfo.close_time - Game.Instance.CurrentTimeServer + 1;
            _lastUpdateTime = Time.time - 1; //first set immediately
        }
        Start = true;
    }

    public void Stop()
    {
        Start = false;
    }

    void Awake()
    {
        Trigger();
    }

    void Update()
    {
        if (!Start)
        {
            return;
        }

        RemainTime = _endTime - Game.Instance.CurrentTimeServer + 1;
        if (RemainTime > 0)
        {
            if (Time.time - _lastUpdateTime >= 1)
            {
                // RemainTime / 60 is integer division before FloorToInt, so 121 gives 2 minutes
                // and 121 % 60 gives 1 second.
                int minutes = Mathf.FloorToInt(RemainTime / 60);
                int second = Mathf.FloorToInt(RemainTime % 60);
                Label_Minutes.text = minutes.ToString();
                Label_Second.text = second.ToString();
                // The marker advances by exactly one second instead of jumping to Time.time; after
                // a stall, redraws run on following frames until it catches up.
                _lastUpdateTime++;
            }
        }
        else
        {
            NGUITools.SetActive(gameObject, false);
            string text = Metadata.Config.Item<Metadata.MarryConfig>().countDownOver;
            ListItems.PopupMessage popup = ListItems.SysMessageController.Popup(text, ListItems.PopupMessage.MessageBoxStyle.Confirm);
            popup.OnOk = new ListItems.PopupMessage.MessageCallback((ListItems.MessageContext context) =>
            {
                if (Gameplay.WaitRoomWorld.Instance() != null)
                {
                    DanceGame.RequestSender.SendRoomLeave();
                }
            });
            popup.OnCancel = new ListItems.PopupMessage.MessageCallback((ListItems.MessageContext context) =>
            {
                if (Gameplay.WaitRoomWorld.Instance() != null)
                {
                    DanceGame.RequestSender.SendRoomLeave();
                }
            });
            // Clearing the flag keeps later frames out of this branch, so the popup is raised only
            // once.
            Stop();
        }
    }
}
