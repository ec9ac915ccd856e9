/*
 * Flashes the hit judgment for the latest note and hides it half a second later. ShowJudgeResult
 * picks the sprite, shows either the miss object or the perfect object, restarts its animation and
 * zeroes the timer. Update adds frame time while either object is visible and hides both once the
 * timer passes HIDE_JUDGE_RESULT_TIME.
 */
using UnityEngine;

public class UIPlayRoomJudge : MBDlgBase
{
    private const float HIDE_JUDGE_RESULT_TIME = .5f;

    private const string _judgePerfect = "playRoom_sprite_b02";
    private const string _judgeCool = "playRoom_sprite_b03";
    private const string _judgeGood = "playRoom_sprite_b35";

    private GameObject _miss;
    private GameObject _perfect;
    private UISprite _spritePerfect;

    private float _judgeDeltaTime;

    public UIPlayRoomJudge()
    {
    }

    private void _FindGameObjects()
    {
        _miss = transform.Find("miss").gameObject;
        _perfect = transform.Find("perfect").gameObject;
        _spritePerfect = transform.Find("perfect/Sprite_perfect").gameObject.GetComponent<UISprite>();
    }

    protected override void OnPostInit()
    {
        _FindGameObjects();
        Instance = this;
    }

    protected override void OnShowDialog()
    {
        NGUITools.SetActive(_miss, false);
        NGUITools.SetActive(_perfect, false);
    }

    private void OnDestory()
    {
        Instance = null;
    }

    private void Update()
    {
        // Time only builds up while a judgment is visible, so the timer starts from zero for each
        // one.
        if ((_miss != null && NGUITools.GetActive(_miss)) || (_perfect != null && NGUITools.GetActive(_perfect)))
        {
            _judgeDeltaTime += Time.deltaTime;
        }
        if (_judgeDeltaTime > HIDE_JUDGE_RESULT_TIME)
        {
            // Reset here so the next judgment waits the full 0.5 seconds.
            _judgeDeltaTime = 0;
            NGUITools.SetActive(_miss, false);
            NGUITools.SetActive(_perfect, false);
        }
    }

    public void ShowJudgeResult(JudgeType type)
    {
        switch (type)
        {
            case JudgeType.Perfect:
                _spritePerfect.spriteName = _judgePerfect;
                break;
            case JudgeType.Cool:
                _spritePerfect.spriteName = _judgeCool;
                break;
            case JudgeType.Nice:
            // Nice, Good and Bad share one sprite.
            case JudgeType.Good:
            case JudgeType.Bad:
                _spritePerfect.spriteName = _judgeGood;
                break;
            // Miss leaves the perfect sprite unchanged, because the separate miss object is shown
            // instead.
            case JudgeType.Miss:
                break;
            default:
                break;
        }

        if (type == JudgeType.Miss)
        {
            NGUITools.SetActive(_perfect, false);
            NGUITools.SetActive(_miss, true);
        }
        else
        {
            NGUITools.SetActive(_miss, false);
            NGUITools.SetActive(_perfect, true);
        }

        GameObject targetObj = (type == JudgeType.Miss) ? _miss : _perfect;
        // 显示动画
        Animation animation = targetObj.gameObject.GetComponent<Animation>();
        if (animation != null)
        {
            // 动画停下来
            animation.Stop();
            // 动画播放
            animation.Play();
        }

        // Zeroing the timer gives a judgment shown during the previous one its own full half
        // second.
        _judgeDeltaTime = 0;
    }

    public static UIPlayRoomJudge Instance
    {
        get;
        private set;
    }
}
