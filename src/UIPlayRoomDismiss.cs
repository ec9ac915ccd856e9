/*
 * Draws the local player's miss-to-cool hearts and a result flash in the play room.
 * CreateMissToCoolHeart clones one heart per remaining charge from three template objects, and
 * UpdateSelfDissMissNum shows that many. UseSelfDismissBuffAndUpdate plays the spent heart's
 * animation, shows the result panel for 1.5 seconds and refreshes the hearts.
 * DestroyMissToCoolHeart returns the clones through the pool, and the static Instance is set in
 * Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DanceGame;
using Gameplay;

public class UIPlayRoomDismiss : MonoBehaviour
{
    private const float HIDE_EXPLOSION_PANEL_TIME = 1.5f;
    private const string _aniName = "A_ui_sprite_manual0";
    private const string _spriteCool = "common_sprite_a98";
    private const string _spriteMiss = "chinese_sprite_a97";

    private GameObject[] _goMissToCool;
    private GameObject _subdialog_MissToCool;

    /// <summary>
    /// Templates found under subdialog_manual. The live hearts in _goMissToCool are clones of them
    /// placed at matching positions.
    /// </summary>
    private GameObject[] _goMissToCoolPrefab = new GameObject[3];

    private void _FindGameObjects()
    {
        _subdialog_MissToCool = transform.Find("subdialog_missToCool").gameObject;
        // Starts with empty slots, which only CreateMissToCoolHeart fills.
        _goMissToCool = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            _goMissToCoolPrefab[i] = transform.Find("subdialog_manual/sprite_manual" + (i + 1).ToString() + "/sprite_manual0").gameObject;
        }
    }

    private void Awake()
    {
        _FindGameObjects();
        Instance = this;
    }

    private void OnEnable()
    {
        NGUITools.SetActive(gameObject, true);
        NGUITools.SetActive(_subdialog_MissToCool, false);
        // The templates are hidden so that only the cloned hearts appear.
        for (int i = 0; i < _goMissToCoolPrefab.Length; i++)
        {
            NGUITools.SetActive(_goMissToCoolPrefab[i], false);
        }
        UpdateSelfDissMissNum();
    }

    private void OnDisable()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void UpdateSelfDissMissNum()
    {
        // In spectator rooms no hearts are shown.
        if (RoomState.GetInstance().GetRoomKind() == PlayerRole.Spectator)
            return;
        ActorRegistry d = ActorRegistry.GetInstance();
        DanceRole cc = d.Get(LocalPlayer.GetInstance().GetId());
        if (cc == null)
        {
            return;
        }
        // Shows hearts 0 to count-1, which requires those slots to hold clones and the count to be
        // at most three.
        for (int i = 0; i < cc.MissToCoolCount(); i++)
        {
            NGUITools.SetActive(_goMissToCool[i], true);
        }
    }

    public void UseHeart(int index)
    {
        // Stop comes first so that an animation already running restarts from the beginning.
        Animation animation = _goMissToCool[index].GetComponent<Animation>();
        if (animation != null)
        {
            animation.Stop();
            animation.Play();
        }
    }

    public void ShowMissToCoolResult(bool bshow)
    {
        NGUITools.SetActive(_subdialog_MissToCool, true);
        Animation animation = _subdialog_MissToCool.GetComponent<Animation>();
        if (animation != null)
        {
            animation.Stop();
            animation.Play();
        }
        // Runs through Game rather than this behaviour. The panel is hidden again after
        // HIDE_EXPLOSION_PANEL_TIME.
        Game.StartCoroutine(_HideMissToCoolPanel());
    }

    private IEnumerator _HideMissToCoolPanel()
    {
        yield return new WaitForSeconds(HIDE_EXPLOSION_PANEL_TIME);
        NGUITools.SetActive(_subdialog_MissToCool, false);
    }

    public void UseSelfDismissBuffAndUpdate()
    {
        ActorRegistry d = ActorRegistry.GetInstance();
        DanceRole cc = d.Get(LocalPlayer.GetInstance().GetId());
        // The current count is used as the heart index, so with two charges left heart 2 (the
        // third) animates. The local player must be registered, because cc is not checked for null
        // here.
        UseHeart(cc.MissToCoolCount());
        ShowMissToCoolResult(true);
        UpdateSelfDissMissNum();
    }

    public void CreateMissToCoolHeart()
    {
        ActorRegistry d = ActorRegistry.GetInstance();
        DanceRole cc = d.Get(LocalPlayer.GetInstance().GetId());
        if (cc == null)
        {
            return;
        }

        for (int i = 0; i < cc.MissToCoolCount(); i++)
        {
            // Heart i is cloned from template i, so the count must not exceed the three templates.
            _goMissToCool[i] = ExtendedGameObject.Clone(_goMissToCoolPrefab[i]);
            _goMissToCool[i].transform.position = _goMissToCoolPrefab[i].transform.position;
        }
    }

    public void DestroyMissToCoolHeart()
    {
        // Covers all three slots, so every slot must hold a clone when this runs.
        for (int i = 0; i < _goMissToCool.Length; ++i)
        {
            _goMissToCool[i].DestroyByPool();
        }
    }

    public static UIPlayRoomDismiss Instance
    {
        get;
        private set;
    }
}
