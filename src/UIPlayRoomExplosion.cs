/*
 * Drives the fever bar of a burst phase and its success or fail banner. OnShowDialog sizes the
 * slider to the effect controller's AerationIndex steps and empties it. Each
 * UpdatePlayRoomExplosion call moves the slider and a cursor to the current phase. On the last
 * phase it resets the controller and calls ShowExplosionResult, which shows the banner and bonus,
 * plays the animation and closes the dialog three seconds later.
 */
using UnityEngine;
using System.Collections;
using DanceGame;
using Activities;

public class UIPlayRoomExplosion : MBDlgBase
{
    private const float HIDE_EXPLOSION_PANEL_TIME = 3f;

    private const string _spriteSucc = "chinese_sprite_b08";
    private const string _spriteFail = "chinese_sprite_b09";

    private UISlider _uislider;
    private UISprite _uisprite;

    private GameObject _succOrNot;
    private GameObject _result;

    private GameObject _cursor;

    public UIPlayRoomExplosion()
    {
    }

    private void _FindGameObjects()
    {
        _uislider = GetDlgItem<UISlider>("feverBar");
        _uisprite = GetDlgItem<UISprite>("sprite_successOrNot");
        _succOrNot = transform.Find("subdialog_successOrNot").gameObject;
        _result = transform.Find("subdialog_successOrNot/Label_feverPoint").gameObject;
        _cursor = transform.Find("subdialog_feverBar/P_feverBar_guangbian").gameObject;

    }

    protected override void OnPostInit()
    {
        _FindGameObjects();
        Instance = this;
    }

    protected override void OnShowDialog()
    {
        NGUITools.SetActive(_succOrNot, false);
        // 设置爆灯总长度
        var tt = NoteProcessor.GetInstance();
        // Without a note processor, the bar keeps its previous settings.
        if (tt == null)
            return;
        AerationController bx = tt.EffectController();
        _uislider.numberOfSteps = bx.AerationIndex();
        _uislider.sliderValue = 0;

        _UpdateCursorPos();
    }

    private void OnDestory()
    {
        Instance = null;
    }

    public void UpdatePlayRoomExplosion()
    {
        var tt = NoteProcessor.GetInstance();
        if (tt != null)
        {
            AerationController bx = tt.EffectController();
            // Phases outside 0 to AerationIndex-1, such as -1 after a reset, leave the bar
            // unchanged.
            if (bx.Phase() < bx.AerationIndex() && bx.Phase() >= 0)
            {
                // Maps the phase onto 0 to 1. With AerationIndex 5, phase 2 gives 2/4 = 0.5 and
                // phase 4 fills the bar.
                _uislider.sliderValue = bx.Phase() / (float)(bx.AerationIndex() - 1);
                _UpdateCursorPos();
            }

            // Reaching the last phase counts as success. A phase of -1 fails both checks, so
            // repeated calls do not report again until the controller changes the phase.
            if (bx.AerationIndex() - 1 == bx.Phase())
            {
                // 重置数据
                bx.Phase(-1);
                bx.IsStarted(false);

                ShowExplosionResult(true);
            }
        }
    }

    public void ShowExplosionResult(bool bSucc)
    {
        NGUITools.SetActive(_succOrNot, true);
        if (bSucc)
        {
            _uisprite.spriteName = _spriteSucc;
        }
        else
        {
            _uisprite.spriteName = _spriteFail;
        }

        // 显示分数
        if (bSucc)
        {
            NGUITools.SetActive(_result, true);
            // The score text is the StarPlayer's AerationBonus prefixed with a plus sign.
            _result.GetComponent<UILabel>().text = "+" + StarPlayer.Instance().AerationBonus().ToString();
        }
        else
        {
            NGUITools.SetActive(_result, false);
        }
        // 显示动画
        Animation animation = _succOrNot.gameObject.GetComponent<Animation>();
        if (animation != null)
        {
            animation.Stop();
            animation.Play();
        }

        Game.StartCoroutine(_HideExplosionPanel());
    }

    private void _UpdateCursorPos()
    {
        // Only x moves: the slider's x plus the fill fraction times the slider's full width. y and
        // z stay as they are.
        _cursor.transform.position = new Vector3(_uislider.gameObject.transform.position.x + _uislider.sliderValue * _uislider.fullSize.x, _cursor.transform.position.y, _cursor.transform.position.z);
    }

    private IEnumerator _HideExplosionPanel()
    {
        yield return new WaitForSeconds(HIDE_EXPLOSION_PANEL_TIME);
        // Closes the whole dialog, not only the banner.
        Show(false);
    }

    public static UIPlayRoomExplosion Instance
    {
        get;
        set;
    }
}
