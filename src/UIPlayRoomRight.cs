/*
 * Shows the dance round counter as "current/max" on a label. Awake finds the label and publishes
 * Instance. InitMaxRound takes the maximum from the number of sections in NoteProcessor and
 * displays 0. UpdateCurRound, which also runs on every enable, shows the processor's chain count.
 * If InitMaxRound has not run, the maximum reads 0.
 */
using UnityEngine;
using Activities;
using ActivityControllers;

public class UIPlayRoomRight:MonoBehaviour {
    private UILabel _labelRound;
    private int _maxRound;
    public UIPlayRoomRight() {}
    private void _FindGameObjects() {
        _labelRound=transform.Find("label_right").gameObject.GetComponent<UILabel>();
    }
    private void Awake() {
        _FindGameObjects();
        Instance=this;
    }
    private void OnEnable() {
        NGUITools.SetActive(gameObject,true);
        UpdateCurRound();
    }
    private void OnDisable() {
        NGUITools.SetActive(gameObject,false);
    }
    private void _updateCurRound(int curRound) {
        string roundString=string.Format("{0}/{1}",curRound,_maxRound);
        UIHelper.SetLabelString(_labelRound,roundString);
    }
    /// <summary>
    /// When there is no NoteProcessor, the previous maximum is kept but the counter still resets to
    /// 0.
    /// </summary>
    public void InitMaxRound() {
        NoteProcessor playingRoom=NoteProcessor.GetInstance();
        if (playingRoom!=null) {
            NoteProcessor.MarkPair[] trace=playingRoom.Sections();
            _maxRound=trace.Length;
        }
        _updateCurRound(0);
    }
    public void UpdateCurRound() {
        NoteProcessor playingRoom=NoteProcessor.GetInstance();
        if (playingRoom!=null) {
            _updateCurRound(playingRoom.ChainCount());
        }
    }
    public static UIPlayRoomRight Instance { get; set;
    }
}
