/*
 * Tracks the local player's heart value toward a burst and runs the burst's timed tap phase.
 * UpdateHeartValue shows progress within the current heart bar. When the value crosses a multiple
 * of the full value, it asks the effect controller to start a burst and, if that succeeds, swaps
 * the value bar for the fever bar. UpdateSweetTouchNum fills the fever bar as remaining taps fall;
 * at zero it shows success, sends TeamAeratinEnd and restores the value bar after two seconds. A
 * positive StarPlayer.MaxStreak marks a running burst and decides which bar is visible.
 */
using UnityEngine;
using System.Collections;
using DanceGame;
using Activities;
using Gameplay;

public class UIPlayRoomLoverExplosion : MBDlgBase
{
    private const float HIDE_EXPLOSION_PANEL_TIME = 3f;
    private const float COMPLETE_SHOW_TIME = 2f;

    private const string _spriteSucc = "chinese_sprite_b08";
    private const string _spriteFail = "chinese_sprite_b09";

    /// <summary>
    /// The heart value seen on the previous UpdateHeartValue call, used to detect when a multiple
    /// of the full value is crossed.
    /// </summary>
    private short _lastHeartValue;

    // fever
    private GameObject subdialog_loverFever;
    private UISlider loverFever;

    // lovervalue
    private GameObject subdialog_loverValue;
    private UISlider loverValue;

    // successOrNot
    private GameObject subdialog_successOrNot;
    private UILabel Label_feverPoint;
    private UISprite sprite_successOrNot;

    private Metadata.StarLoversConfig _starLoversCofig = Metadata.Config.Item<Metadata.StarLoversConfig>();

    public UIPlayRoomLoverExplosion()
    {
    }

    protected override void OnPostInit()
    {
        // fever
        subdialog_loverFever = transform.Find("subdialog_loverFever").gameObject;
        loverFever = GetDlgItem<UISlider>("loverFever");

        // lovervalue
        subdialog_loverValue = transform.Find("subdialog_loverValue").gameObject;
        loverValue = GetDlgItem<UISlider>("loverValue");

        // successOrNot
        subdialog_successOrNot = transform.Find("subdialog_successOrNot").gameObject;
        Label_feverPoint = GetDlgItem<UILabel>("Label_feverPoint");
        sprite_successOrNot = GetDlgItem<UISprite>("sprite_successOrNot");

        // Starts with the value bar shown and both sliders empty.
        NGUITools.SetActive(subdialog_loverValue, true);
        NGUITools.SetActive(subdialog_loverFever, false);
        NGUITools.SetActive(subdialog_successOrNot, false);
        loverFever.sliderValue = 0;
        loverValue.sliderValue = 0;

        Instance = this;
    }

    protected override void OnShowDialog()
    {
        // Only one bar is visible: fever while MaxStreak is positive, value otherwise.
        NGUITools.SetActive(subdialog_loverValue, StarPlayer.Instance().MaxStreak() <= 0);
        NGUITools.SetActive(subdialog_loverFever, StarPlayer.Instance().MaxStreak() > 0);
        NGUITools.SetActive(subdialog_successOrNot, false);
    }

    private void OnDestory()
    {
        Instance = null;
    }

    public void UpdateHeartValue()
    {
        ActorRegistry d = ActorRegistry.GetInstance();

        short curHeart = d.Get(LocalPlayer.GetInstance().GetId()).HeartValue();
        int pt = RoomState.GetInstance().GetDefaultMusicDifficulty();
        // Difficulty is 1-based and selects the heartInfos entry.
        short heartValueFull = (short)_starLoversCofig.heartInfos[pt - 1].heartFull;
        // With heartFull 100 and a heart value of 210, the slider shows 10/100 = 0.1, with two
        // full bars and a burst threshold of 200.
        float value = (float)(curHeart % heartValueFull) / heartValueFull;
        int numOfGetMoreHart = curHeart / heartValueFull;
        
        loverValue.sliderValue = value;

        int burstHeartValue = numOfGetMoreHart * heartValueFull;
        Debug.Log("heartValue=" + curHeart + " heartFull=" + heartValueFull + " burstIndex=" + numOfGetMoreHart + " burstHeartValue=" + burstHeartValue + " _lastHeartValue=" + _lastHeartValue);
        // Fires only when this call crosses the threshold. Going from 180 to 210 fires; going from
        // 205 to 210 does not. Below one full bar the threshold is 0, so a non-negative last value
        // cannot cross it.
        if (_lastHeartValue < burstHeartValue && curHeart >= burstHeartValue)
        {
            // 爆灯
            RoomState self = RoomState.GetInstance();
            if (self.GetRoomKind() != PlayerRole.Spectator)
            {
                // No new burst starts while MaxStreak is positive.
                if (StarPlayer.Instance().MaxStreak() <= 0)
                {
                    // 开始打拍子
                    MusicPlayback playback = MusicPlayback.GetCurrent();
                    int clickTime = _starLoversCofig.heartInfos[pt - 1].aerationNum;
                    NoteProcessor processor = NoteProcessor.GetInstance();
                    if (processor != null && processor.EffectController() != null)
                    {
                        int beatModHead = 1;
                        // The configured tap count is scaled by beatModHead, which is 1, and
                        // anchored to the current beat. A return above zero counts as a started
                        // burst and becomes both MaxStreak and the fever count.
                        int airationHaveModeBeat = processor.EffectController().StartAeration(clickTime * beatModHead, playback.GetCurrentBeat());
                        Debug.Log("OnAerationStart:  " + clickTime + "*" + beatModHead + "  " + playback.GetCurrentBeat() + "   " + airationHaveModeBeat);
                        if (airationHaveModeBeat > 0)
                        {
                            _lastHeartValue = (short)burstHeartValue;
                            NGUITools.SetActive(subdialog_loverValue, false);
                            NGUITools.SetActive(subdialog_loverFever, true);
                            NGUITools.SetActive(subdialog_successOrNot, false);
                            StarPlayer.Instance().MaxStreak(airationHaveModeBeat);
                            UpdateSweetTouchNum(airationHaveModeBeat);
                        }
                    }
                }
            }
        }
        // Stored last on every call, including after a burst starts.
        _lastHeartValue = curHeart;
    }

    public void UpdateSweetTouchNum(int num)
    {
        int pt = RoomState.GetInstance().GetDefaultMusicDifficulty();
        int clickTime = _starLoversCofig.heartInfos[pt - 1].aerationNum;

        // The fill is the share of taps completed: with 10 configured and 4 remaining, it is 0.6.
        loverFever.sliderValue = (float)(clickTime - num) / clickTime;

        if (num <= 0)
        {
            // The heart value is rechecked first. If that starts another burst, MaxStreak becomes
            // positive and the success banner and end packet are skipped.
            UpdateHeartValue();
            if (StarPlayer.Instance().MaxStreak() > 0)
                return;

            NGUITools.SetActive(subdialog_successOrNot, true);
            sprite_successOrNot.spriteName = _spriteSucc;
            NGUITools.SetActive(Label_feverPoint.gameObject, false);
            // Runs through Game in the world. After COMPLETE_SHOW_TIME, the fever bar gives way to
            // the value bar.
            Game.StartCoroutineInWorld(_HideSweetTouchRoutine());
            LANRAREL.TeamAeratinEnd packet = new LANRAREL.TeamAeratinEnd();
            ProtocolSender.SendCommand(packet);
            Debug.Log("TeamAeratinEnd sended!!");
        }
    }

    private IEnumerator _HideSweetTouchRoutine()
    {
        yield return new WaitForSeconds(COMPLETE_SHOW_TIME);

        NGUITools.SetActive(subdialog_loverValue, true);
        NGUITools.SetActive(subdialog_loverFever, false);
        NGUITools.SetActive(subdialog_successOrNot, false);
    }

    public static UIPlayRoomLoverExplosion Instance
    {
        get;
        set;
    }
}
