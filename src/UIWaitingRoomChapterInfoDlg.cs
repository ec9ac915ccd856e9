/*
 * Shows the song details, difficulty stars and cover of the record built by the shared
 * WaitingRoomController, then runs a countdown and an energy sprite fly-in animation. OnPostInit
 * looks up the widgets and collects the numbered countdown and star objects. ShowUp opens the
 * dialog modally, stores the animation template and calls RefreshDisplay to fill the widgets.
 * Update polls the controller's remaining countdown, lights the matching countdown object, starts
 * the tween once, and hides the dialog when the value falls below -10. OnHideDialog destroys the
 * tween's object and releases the cover loader.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Activities;
using App.Layout;
using Gameplay;
using ListItems;

public class UIWaitingRoomChapterInfoDlg : MBDlgBase
{
    private UILabel Label_levelTitle;
    private UILabel Label_levelTitle2;
    private UILabel Label_bPM;
    private UILabel Label_mode;
    private UILabel Label_songName;
    private UILabel Label_songSinger;
    private UILabel Label_energyCost;
    private UISprite Sprite_hp_pressed;
    private GameObject[] Objects_CountDown;
    private TextureLoader currentCover;
    private UISprite[] Sprites_Hardship;
    private UITexture Texture_musicCover;
    private GameObject Sprite_hp_animation;
    private GameObject Gfx_HpAnimationOver;
    private UITweener _sprite_hp_tweener;
    private string _initSpriteAnimation;
    private WaitingRoomController _controller;
    /// <summary>
    /// Seconds left until the next countdown poll. Starting at 0.01 makes the first poll happen
    /// almost at once.
    /// </summary>
    private float refreshCount = 0.01f;
    private float _tweenerTime = 0.8f;
    /// <summary>
    /// Threshold in the controller's countdown units: the fly-in tween starts once the remaining
    /// value is at or below it.
    /// </summary>
    private float _tweenerStart = 5f;

    public UIWaitingRoomChapterInfoDlg() {}
    protected override void OnPostInit() {
        Label_bPM = this.GetDlgItem<UILabel>("ctrlgroup_songInfo/Label_bPM");
        Label_energyCost = this.GetDlgItem<UILabel>("ctrlgroup_energyCost/Label_number");
        Label_levelTitle2 = this.GetDlgItem<UILabel>("ctrlgroup_energyCost/Label_levelTitle");
        Label_levelTitle = this.GetDlgItem<UILabel>("Label_levelTitle");
        Label_mode = this.GetDlgItem<UILabel>("ctrlgroup_songInfo/Label_mode");
        Label_songName = this.GetDlgItem<UILabel>("ctrlgroup_songInfo/Label_songName");
        Label_songSinger = this.GetDlgItem<UILabel>("ctrlgroup_songInfo/Label_songSinger");
        Sprite_hp_pressed = this.GetDlgItem<UISprite>("ctrlgroup_energyCost/Sprite_hp_pressed");
        // Kept so ShowUp can reset the pressed sprite after an earlier tween's finish handler
        // changed its name.
        _initSpriteAnimation = Sprite_hp_pressed.spriteName;
        Texture_musicCover = this.GetDlgItem<UITexture>("ctrlgroup_songInfo/Texture_musicCover");
        Gfx_HpAnimationOver = GetDlgItem("ctrlgroup_energyCost").transform.Find("P_Sprite_hp_lizi01").gameObject;
        var gameObjectList = new List<GameObject>();
        // Collects xuanren_1, xuanren_2 and so on until the first missing index, so array index i
        // holds number i+1 and a gap ends the collection.
        var i = 1;
        while (true)
        {
            var item = base.transform.Find("subdialog_songs/countdownNumber/xuanren_" + i);
            if (item == null)
                break;
            gameObjectList.Add(item.gameObject);
            i++;
        }
        Objects_CountDown = gameObjectList.ToArray();
        var uiSpriteList = new List<UISprite>();
        var index = 1;
        // Same scan for Sprite_star1, Sprite_star2 and onward, stopping at the first null lookup.
        while (true)
        {
            var dlgItem = GetDlgItem<UISprite>("ctrlgroup_songInfo/Sprite_star" + index);
            if (dlgItem == null)
                break;
            uiSpriteList.Add(dlgItem);
            index++;
        }
        Sprites_Hardship = uiSpriteList.ToArray();
        // Routes back presses to OnBackButton, which returns true with no other action.
        RecieveBackButtonMessage = true;
        _controller = UIControllerManager.GetUIController<WaitingRoomController>("UIWaitingRoomController");
    }
    protected override bool OnBackButton()
    {
        return true;
    }
    protected override void OnHideDialog()
    {
        if (_sprite_hp_tweener != null)
        {
            // Destroys the instantiated copy and clears the field, so Update can start a fresh
            // tween the next time the dialog is shown.
            UnityEngine.Object.DestroyImmediate(_sprite_hp_tweener.gameObject);
            _sprite_hp_tweener = null;
        }
        if (currentCover != null)
            currentCover.Release();
    }
    public void ShowUp(GameObject animationObj)
    {
        DoModal();
        Sprite_hp_animation = animationObj;
        Sprite_hp_pressed.spriteName = _initSpriteAnimation;
        RefreshDisplay();
        NGUITools.SetActive(Gfx_HpAnimationOver, false);
    }

    private void RefreshDisplay()
    {
        PlayRecord record = null;
        // The arena request is used in the result phase and the chapter request otherwise.
        if (RoomState.GetInstance().IsResultPhase())
            record = _controller.CreateArenaRequest();
        else
            record = _controller.CreateChapterRequest();
        Label_songName.text = record.sourcePath;
        Label_songSinger.text = record.description;
        // The rating is floored and cast, so 128.7 shows as "128".
        Label_bPM.text = ((int)(Mathf.Floor(record.rating))).ToString();
        Label_mode.text = _controller.GetModeName(record.mode);
        Label_levelTitle.text = (record.Artist + " " + record.Title);
        Label_levelTitle2.text = record.Title;
        Label_energyCost.text = (record.maxCombo.ToString());
        // The first record.score stars get the filled sprite. With score 3 and five stars, indices
        // 0 to 2 get a100 and indices 3 and 4 get a99.
        for (int i = 0; i < Sprites_Hardship.Length; i++)
        {
            if (i < record.score)
                Sprites_Hardship[i].spriteName = "common_sprite_a100";
            else
                Sprites_Hardship[i].spriteName = "common_sprite_a99";
        }
        // The previous loader is released before it is replaced.
        if (currentCover != null)
            currentCover.Release();
        currentCover = new TextureLoader(record.tag);
        // The captured loader is compared with currentCover when ready, so a loader replaced by a
        // later refresh does not paint over the newer cover.
        var tex = currentCover;
        tex.ApplyWhenReady(Texture_musicCover, new TextureLoader.RenderCondition(delegate { return tex == currentCover; }));
        for (int i = 0; i < Objects_CountDown.Length; i++)
            NGUITools.SetActive(Objects_CountDown[i], false);
    }

    private void Update()
    {
        if (IsReady)
        {
            refreshCount -= Time.deltaTime;
            if (refreshCount <= 0f)
            {
                // Adding rather than resetting keeps a steady cadence; after a long frame the
                // value may still be negative, so the next frame polls again.
                refreshCount += 0.01f;
                long num = _controller.GetCountdownRemaining();
                // Below -10 the dialog hides. From -10 to -1 the value is clamped to 0, so no
                // countdown object matches and all are turned off.
                if (num < -10L)
                {
                    Show(false);
                }
                else
                {
                    if (num < 0L)
                        num = 0L;
                    if (Objects_CountDown != null)
                    {
                        for (int i = 0; i < Objects_CountDown.Length; i++)
                        {
                            // With num 3, index 2 (xuanren_3) is activated only if not already
                            // active, and every other object is deactivated.
                            if ((i == num - 1L) && (!Objects_CountDown[i].activeSelf))
                                NGUITools.SetActive(Objects_CountDown[i], true);
                            else if (i != num - 1L)
                                NGUITools.SetActive(Objects_CountDown[i], false);
                        }
                    }
                    // The null check makes the tween start only once per showing; the root's
                    // chapter energy is updated at the same moment.
                    if ((num <= _tweenerStart) && (_sprite_hp_tweener == null))
                    {
                        var pre = Sprite_hp_animation;
                        var anim = UnityEngine.Object.Instantiate(pre);
                        anim.transform.parent = Sprite_hp_pressed.transform.parent;
                        anim.transform.localScale = pre.transform.localScale;
                        // Converts the template's world position into the target parent's local
                        // space, so the copy starts where the template appears; z is taken from
                        // the pressed sprite.
                        var newpos = Sprite_hp_pressed.transform.parent.InverseTransformPoint(pre.transform.position);
                        newpos.z = Sprite_hp_pressed.transform.localPosition.z;
                        // The copy moves to the pressed sprite's local position over _tweenerTime
                        // seconds.
                        _sprite_hp_tweener = TweenPosition.Begin(anim, _tweenerTime, Sprite_hp_pressed.transform.localPosition);
                        (_sprite_hp_tweener as TweenPosition).from = newpos;
                        _sprite_hp_tweener.onFinished =
                            delegate (UITweener tweener)
                            {
                                // On finish, the pressed sprite takes the copy's sprite name. The
                                // effect object is switched off and then on so it re-activates
                                // even if it was already active.
                                Sprite_hp_pressed.spriteName = anim.GetComponent<UISprite>().spriteName;
                                NGUITools.SetActive(Gfx_HpAnimationOver, false);
                                NGUITools.SetActive(Gfx_HpAnimationOver, true);
                            };
                        (Root as UIWaitingRoomRoot).UpdateChapterEnergy();
                    }
                }
            }
        }
    }
}
