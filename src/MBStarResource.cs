/*
 * Acts as the scene-wide singleton that spawns pooled note visuals and hit effects and plays
 * rate-limited hit sounds. Awake registers Instance and builds one effect pool per child named
 * after GfxType, or after CutGfxType when IsCutVersion is set. It also builds one pool per note
 * prefab and direction, then starts the asynchronous hit-clip download. The Create and Play
 * methods pick a pool or clip index from the note's group, its aeration count and the partner
 * flags. Bubbles and floating hearts are collected in lists and released together by
 * FireAllBubbles and FireAllHearts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Metadata;
using UnityEngine;
using Activities;
using App.Layout;

public class MBStarResource : MonoBehaviour
{
    /// <summary>
    /// Each value is both an index into _gfxPools and the name of the child that Awake looks up.
    /// Reordering members or children therefore changes which effect each Create method spawns.
    /// </summary>
    public enum GfxType
    {
        HitGfxOnce = 0,
        HitGfxSlipUp = 1,
        HitGfxSlipDown = 2,
        HitGfxLong = 3,
        HitGfxStar = 4,
        HitGfxOnceAeration = 5,
        HitGfxSlipUpAeration = 6,
        HitGfxSlipDownAeration = 7,
        HitGfxLongAeration = 8,
        HitGfxStarAeration = 9,

        HitGfxAerationEnd = 10,

        ApertureAeration = 11,
        ApertureAerationPartner = 12,

        LifeTimeAeration = 13,
        LifeTimeAerationPartner = 14,
        LongLifeTimeAeration = 15,
        LongLifeTimeAerationPartner = 16,

        NoteConnection = 17,

        FloatingHeart = 18,

        SideShadowCombine = 19,
    };

    /// <summary>
    /// Assigned in Awake; the last instance to wake overwrites any earlier one.
    /// </summary>
    public static MBStarResource Instance { get; private set; }

    private const string _bubbleJudgesPath = "sound/bubblehits.unity3d";
    private const string _starhitsPath = "sound/starhits.unity3d";

    private List<GameObject> _bubbles;

    /// <summary>
    /// Holds eight clips in bundle order. Indices 0/1 are once hits, 2/3 slip, 4/5 long and 6/7
    /// star, and the odd index of each pair is used when the note has aerations.
    /// </summary>
    private AudioClip[] _hitClips;

    private AudioClip[] _bubbleJudgeClips;
    /// <summary>
    /// Time of the last sound that passed _IsHitClipAllowed; hit sounds and bubble sounds share it.
    /// </summary>
    private float _lastHitTime;
    private float _minHitClipInterval;

    /// <summary>
    /// Member names must match the clip names in the bubble bundle; Count only sizes the clip
    /// array.
    /// </summary>
    public enum HitClipBubbleType
    {
        Perfect = 0,
        Cool,
        Nice,
        Good,
        Bad,
        Miss,
        BubbleConvergence,
        Count,
    };

    private List<GameObject> _floatingHearts;

    public GameObject[] NoteNormal;
    public GameObject[] NoteNormalPartner;
    public GameObject[] NoteStar;
    public GameObject[] NoteStarPartner;
    public GameObject[] NoteLong;
    public GameObject[] NoteLongPartner;
    public GameObject[] NoteStarTouch;
    public GameObject[] NoteStarTouchPartner;

    public GameObject[] Gfxes;

    public enum NoteShowType
    {
        Normal = 0,
        NormalPartner = 1,
        Star = 2,
        StarPartner = 3,
        Long = 4,
        LongPartner = 5,
        StarTouch = 6,
        StarTouchPartner = 7,
        Count = 8,
    };

    /// <summary>
    /// Row index into _noteShowObjectPools; the order must match the prefab arrays listed in
    /// _CreateShowObjectPools.
    /// </summary>
    public enum StarVisualKind
    {
        Normal = 0,
        NormalPartner = 1,
        Star = 2,
        StarPartner = 3,
        Long = 4,
        LongPartner = 5,
        StarTouch = 6,
        StarTouchPartner = 7,
        Count = 8,
    };

    /// <summary>
    /// When IsCutVersion is set, these names replace GfxType as both child names and pool indices.
    /// </summary>
    public enum CutGfxType
    {
        a = 0,
        b = 1,
        c = 2,
        d = 3,
        e = 4,
    };

    /// <summary>
    /// Indexed as [kind][direction], with one pool per prefab in the matching Note array.
    /// </summary>
    private EffectPool[][] _noteShowObjectPools;
    private EffectPool[] _gfxPools;
    /// <summary>
    /// Makes Awake pool the CutGfxType children, and makes most Create methods return null or use
    /// CutGfxType indices.
    /// </summary>
    private bool IsCutVersion;

    /// <summary>
    /// Allocated before Awake runs, so the lists and the 8-row pool array exist as soon as the
    /// component does.
    /// </summary>
    public MBStarResource()
    {
        _floatingHearts = new List<GameObject>();
        _noteShowObjectPools = new EffectPool[8][];
        _bubbles = new List<GameObject>();
    }

    private GameObject _CreateOneBubble(AerationNote mark, NoteController.NoteVisual hitEnd, Vector3 position)
    {
        return null;
    }

    /// <summary>
    /// Only the first (level + 1) * 10 entries fly to the player and the rest go back to the pool.
    /// For example, level 2 allows 30, so with 45 bubbles entries 30 to 44 are returned. Null
    /// entries are skipped but still count toward the limit.
    /// </summary>
    internal void FireAllBubbles(Gameplay.Player dstPlayer)
    {
        int cnt = _bubbles.Count;
        int maxCount = (LevelManager.Instance.GetCurrentLevel() + 1) * 10;
        for (int i = 0; i < cnt; ++i)
        {
            GameObject gfx = _bubbles[i];
            if (null == gfx)
            {
                continue;
            }

            if (i < maxCount)
            {
                MBBubbleController controller = gfx.GetComponent<MBBubbleController>();
                controller.FireTo(dstPlayer);
            }
            else
            {
                gfx.DestroyByPool();
            }
        }

        // Clearing the list means each bubble is fired or returned at most once.
        _bubbles.Clear();
    }

    /// <summary>
    /// Returns every collected bubble to its pool without firing it.
    /// </summary>
    public void ClearAllBubbles()
    {
        if (_bubbles.Count > 0)
        {
            foreach (GameObject bubble in _bubbles)
            {
                bubble.DestroyByPool();
            }
            _bubbles.Clear();
        }
    }

    /// <summary>
    /// Callback for the bundle download started in Awake. On an error, or on any clip count other
    /// than 8, it logs and leaves _hitClips unchanged.
    /// </summary>
    private void _lpfnOnDownloadHitClips(WebItem web)
    {
        if (web.error != null)
        {
            DebugLog.LogError(web);
            return;
        }

        UnityEngine.Object[] clips = web.assetBundle.LoadAll(typeof(AudioClip));
        const int clipCount = 8;
        if (clips.Length != clipCount)
        {
            DebugLog.LogErrorFormat("clips.Length={0}, clipCount={1}", new object[] { clips.Length, clipCount });
            return;
        }

        _hitClips = new AudioClip[clipCount];

        int index = 0;
        // index always equals i, so clips are stored in the order LoadAll returns them; that order
        // decides which sound each hit index plays.
        for (int i = 0; i < _hitClips.Length; ++i)
        {
            _hitClips[i] = clips[index++] as AudioClip;
        }

        // Unload(false) releases the bundle but keeps the already-loaded clips usable.
        web.assetBundle.Unload(false);
        web.Dispose();
    }

    /// <summary>
    /// After this, hit sounds log errors until _hitClips is filled again.
    /// </summary>
    public void ClearHitClips()
    {
        if (null == _hitClips)
        {
            return;
        }
        for (int i = 0; i < _hitClips.Length; ++i)
        {
            _hitClips[i] = null;
        }
        _hitClips = null;
    }

    /// <summary>
    /// Allows at most one sound per _minHitClipInterval seconds, and a rejected call does not move
    /// _lastHitTime. For example, with 0.05 and a sound at 1.00, a call at 1.03 is dropped and one
    /// at 1.06 plays. Because _lastHitTime starts at 0, calls made before the first interval of
    /// game time are dropped too.
    /// </summary>
    private bool _IsHitClipAllowed()
    {
        float now = Time.time;
        if (now - _lastHitTime < _minHitClipInterval)
        {
            return false;
        }
        _lastHitTime = now;
        return true;
    }

    /// <summary>
    /// The throttle runs before the null check, so a throttled call neither plays nor logs; index
    /// must lie in 0 to 7.
    /// </summary>
    public void PlayHitClip(int index)
    {
        if (!_IsHitClipAllowed())
        {
            return;
        }

        if ((null == _hitClips) || (null == _hitClips[index]))
        {
            DebugLog.LogErrorFormat("PlayHitClip(): _hitClips = null", new object[0]);
            return;
        }

        NGUITools.PlaySound(_hitClips[index], 0.3f);
    }

    /// <summary>
    /// Star and StarGolden notes use clip 6 or 7 and other groups use 0 or 1, taking the higher
    /// index when the note has aerations.
    /// </summary>
    public void PlayHitOnceClip(AerationNote mark)
    {
        int index = 0;
        if (mark.NoteGroup() == DynamicNoteGroup.Star || mark.NoteGroup() == DynamicNoteGroup.StarGolden)
        {
            if (mark.AerationCount() > 0)
            {
                index = 7;
            }
            else
            {
                index = 6;
            }
        }
        else
        {
            if (mark.AerationCount() > 0)
            {
                index = 1;
            }
            else
            {
                index = 0;
            }
        }

        PlayHitClip(index);
    }

    /// <summary>
    /// Slip hits use clip 3 with aerations and 2 without; long hits below use 5 or 4 in the same
    /// way.
    /// </summary>
    public void PlayHitSlipClip(AerationNote mark)
    {
        int index = 0;
        if (mark.AerationCount() > 0)
        {
            index = 3;
        }
        else
        {
            index = 2;
        }

        PlayHitClip(index);
    }

    public void PlayHitLongClip(AerationNote mark)
    {
        int index = 0;
        if (mark.AerationCount() > 0)
        {
            index = 5;
        }
        else
        {
            index = 4;
        }

        PlayHitClip(index);
    }

    /// <summary>
    /// Shares the throttle with hit sounds, so a bubble sound right after a hit sound can be
    /// dropped. type must not be Count, which is one past the end of the array.
    /// </summary>
    public void PlayHitClipBubble(HitClipBubbleType type)
    {
        if (!_IsHitClipAllowed())
        {
            return;
        }

        if (null == _bubbleJudgeClips)
        {
            DebugLog.LogErrorFormat("PlayHitClipBubble(): _bubbleJudgeClips= null", new object[0]);
            return;
        }

        int index = (int)type;
        AudioClip clip = _bubbleJudgeClips[index];
        NGUITools.PlaySound(clip);

        DebugLog.LogFormat("PlayHitClipBubble(): type={0}, index={1}, clip={2}", new object[] { type.ToString(), index.ToString(), clip });
    }

    /// <summary>
    /// Finds each clip by its enum member's name; a name with no matching clip leaves its slot null
    /// instead of failing the load.
    /// </summary>
    private void _lpfnOnDownloadBubbleJudgeClips(WebItem web)
    {
        if (web.error != null)
        {
            DebugLog.LogError(web);
            return;
        }

        UnityEngine.Object[] clips = web.assetBundle.LoadAll(typeof(AudioClip));
        _bubbleJudgeClips = new AudioClip[(int)HitClipBubbleType.Count];
        foreach (HitClipBubbleType type in Enum.GetValues(typeof(HitClipBubbleType)))
        {
            if (type == HitClipBubbleType.Count)
            {
                continue;
            }

            string clipName = type.ToString();

            AudioClip found = null;
            for (int i = 0; i < clips.Length; ++i)
            {
                if (clips[i].name == clipName)
                {
                    found = clips[i] as AudioClip;
                    break;
                }
            }

            int index = (int)type;
            _bubbleJudgeClips[index] = found;
        }

        DebugLog.LogFormat("_lpfnOnDownloadBubbleJudgeClips(): clips.Length={0}", new object[] { clips.Length });
    }

    /// <summary>
    /// Records the spawned heart so FireAllHearts can launch it later. Returns null in the cut
    /// version, or when there is no pool or the spawn yields nothing.
    /// </summary>
    public GameObject CreateOneFloatingHeart(Vector3 position)
    {
        if (IsCutVersion)
        {
            return null;
        }
        GfxType gfxType = GfxType.FloatingHeart;
        EffectPool goPool = _gfxPools[(int)gfxType];
        if (null != goPool)
        {
            GameObject go = goPool.CreateOne(position, _lpfnHideInHierarchy);
            if (null != go)
            {
                _floatingHearts.Add(go);
            }
            return go;
        }
        return null;
    }

    /// <summary>
    /// Each heart receives its list index and the list count, which spreads the hearts evenly
    /// around the outline. A null entry is skipped but keeps its slot, which leaves a gap.
    /// </summary>
    public void FireAllHearts(Transform hostBip, Transform loversBip)
    {
        for (int i = 0, cnt = _floatingHearts.Count; i < cnt; ++i)
        {
            GameObject go = _floatingHearts[i];
            if (null == go)
            {
                continue;
            }

            MBFloatingHeartController controller = go.GetComponent<MBFloatingHeartController>();
            controller.StartCoroutine(controller.lpfnFireTo(hostBip, loversBip, i, cnt));
        }
        _floatingHearts.Clear();
    }

    /// <summary>
    /// The pool list follows the order of the returned child array, and Create methods index it by
    /// enum value, so the two orders must agree.
    /// </summary>
    void Awake()
    {
        Instance = this;

        if (IsCutVersion)
        {
            Gfxes = gameObject.GetDirectChildren(System.Enum.GetNames(typeof(CutGfxType)));
        }
        else
        {
            Gfxes = gameObject.GetDirectChildren(System.Enum.GetNames(typeof(GfxType)));
        }

        List<EffectPool> pools = new List<EffectPool>();
        for (int i = 0; i < Gfxes.Length; ++i)
        {
            EffectPool pool = EffectPool.Create(Gfxes[i]);
            pools.Add(pool);
        }

        _gfxPools = pools.ToArray();

        _CreateShowObjectPools();

        // The download completes asynchronously, so until its callback runs hit sounds log errors
        // instead of playing.
        Game.TryDownloadAssetBundle(_starhitsPath, _lpfnOnDownloadHitClips);

        StarDanceProcessorConfig config = Config.Item<StarDanceProcessorConfig>();
        _minHitClipInterval = config.MinHitClipInterval;
    }

    /// <summary>
    /// After this, any Create method that indexes the pools fails, so it belongs at teardown.
    /// </summary>
    public void DestroyGameObjectPool()
    {
        for (int i = 0; i != _gfxPools.Count(); i++)
        {
            _gfxPools[i] = null;
        }
        _gfxPools = null;

        for (int i = 0; i != _noteShowObjectPools.Length; i++)
        {
            if (_noteShowObjectPools[i] != null)
            {
                for (int j = 0; j != _noteShowObjectPools[i].Length; j++)
                {
                    _noteShowObjectPools[i][j] = null;
                }
                _noteShowObjectPools[i] = null;
            }
        }
        _noteShowObjectPools = null;
    }

    /// <summary>
    /// Creates and immediately destroys one instance of each non-null prefab, so nothing remains in
    /// the scene.
    /// </summary>
    void _LoadIntoMemory()
    {
        _LoadIntoMemory(Gfxes);
        _LoadIntoMemory(NoteNormal);
        _LoadIntoMemory(NoteNormalPartner);
        _LoadIntoMemory(NoteStar);
        _LoadIntoMemory(NoteStarPartner);
        _LoadIntoMemory(NoteLong);
        _LoadIntoMemory(NoteLongPartner);
        _LoadIntoMemory(NoteStarTouch);
        _LoadIntoMemory(NoteStarTouchPartner);
    }

    /// <summary>
    /// The cut version skips the effect pools but still fills the note pools. Every row must
    /// already be built, because the inner loop reads each row's Length.
    /// </summary>
    private void _PreloadPoolObj()
    {

        if (!IsCutVersion)
        {
            foreach (EffectPool pool in _gfxPools)
            {
                if (null != pool)
                {
                    pool.CreateAMax();
                }
            }
        }


        for (int i = 0; i < _noteShowObjectPools.Length; i++)
        {
            for (int j = 0; j < _noteShowObjectPools[i].Length; j++)
            {
                if (_noteShowObjectPools[i][j] != null)
                {
                    _noteShowObjectPools[i][j].CreateAMax();
                }
            }
        }
    }

    private void _LoadIntoMemory(IEnumerable<GameObject> goes)
    {
        foreach (GameObject go in goes)
        {
            if (null != go)
            {
                Destroy(Instantiate(go));
            }
        }
    }

    /// <summary>
    /// Count has the value 8, which fails the bound check against the 8-row array, so it gets no
    /// row.
    /// </summary>
    void _CreateShowObjectPools()
    {
        GameObject[][] lisNote = new GameObject[][]{
                        NoteNormal,
                        NoteNormalPartner,
                        NoteStar,
                        NoteStarPartner,
                        NoteLong,
                        NoteLongPartner,
                        NoteStarTouch,
                        NoteStarTouchPartner,
                        };

        foreach (StarVisualKind showType in Enum.GetValues(typeof(StarVisualKind)))
        {
            if ((int)showType < _noteShowObjectPools.Length)
            {
                List<EffectPool> pool = new List<EffectPool>();
                for (int i = 0; i < lisNote[(int)showType].Length; i++)
                {
                    EffectPool p = EffectPool.Create(lisNote[(int)showType][i]);
                    pool.Add(p);
                }
                _noteShowObjectPools[(int)showType] = pool.ToArray();
            }
        }
    }

    void _lpfnAddAutoScale(GameObject cloned)
    {
        if (null != cloned)
        {
        }
    }

    void _lpfnHideInHierarchy(GameObject cloned)
    {
        if (null != cloned)
        {
        }
    }

    /// <summary>
    /// Extra effect for frozen notes that still have aerations, spawned alongside the normal hit
    /// effect.
    /// </summary>
    void _PlayAerationEnd(Vector3 position)
    {
        if (IsCutVersion)
        {
            return;
        }
        EffectPool goPool = _gfxPools[(int)GfxType.HitGfxAerationEnd];
        goPool.CreateOne(position, _lpfnAddAutoScale);
    }

    /// <summary>
    /// Spawns at the note's show object, or at the origin when there is none. The note group picks
    /// star or once effects, and AerationCount above 0 picks the aeration variant.
    /// </summary>
    public GameObject CreateHitGfx(AerationNote mark, NoteController.NoteVisual hitEnd)
    {
        if (IsCutVersion)
        {
            return null;
        }
        Vector3 position = (null != hitEnd.ShowObject()) ? hitEnd.ShowObject().transform.position : Vector3.zero;
        if (mark.IsFrozen() && (mark.AerationCount() > 0))
        {
            _PlayAerationEnd(position);
        }

        if (mark.NoteGroup() == DynamicNoteGroup.Star || mark.NoteGroup() == DynamicNoteGroup.StarGolden)
        {
            if (mark.AerationCount() > 0)
            {
                return _gfxPools[(int)GfxType.HitGfxStarAeration].CreateOne(position, _lpfnHideInHierarchy);
            }
            else
            {
                return _gfxPools[(int)GfxType.HitGfxStar].CreateOne(position, _lpfnHideInHierarchy);
            }
        }
        else
        {
            if (mark.AerationCount() > 0)
            {
                return _gfxPools[(int)GfxType.HitGfxOnceAeration].CreateOne(position, _lpfnHideInHierarchy);
            }
            else
            {
                return _gfxPools[(int)GfxType.HitGfxOnce].CreateOne(position, _lpfnHideInHierarchy);
            }
        }
    }

    /// <summary>
    /// Uses the same position and aeration-end rules as CreateHitGfx, with isSlipUp choosing the up
    /// or down effect.
    /// </summary>
    public GameObject CreateHitSlipGfx(AerationNote mark, NoteController.NoteVisual hitEnd, bool isSlipUp)
    {
        if (IsCutVersion)
        {
            return null;
        }
        Vector3 position = (null != hitEnd.ShowObject()) ? hitEnd.ShowObject().transform.position : Vector3.zero;
        if (mark.IsFrozen() && (mark.AerationCount() > 0))
        {
            _PlayAerationEnd(position);
        }

        if (isSlipUp)
        {
            if (mark.AerationCount() > 0)
            {
                return _gfxPools[(int)GfxType.HitGfxSlipUpAeration].CreateOne(position, _lpfnHideInHierarchy);
            }
            else
            {
                return _gfxPools[(int)GfxType.HitGfxSlipUp].CreateOne(position, _lpfnHideInHierarchy);
            }
        }
        else
        {
            if (mark.AerationCount() > 0)
            {
                return _gfxPools[(int)GfxType.HitGfxSlipDownAeration].CreateOne(position, _lpfnHideInHierarchy);
            }
            else
            {
                return _gfxPools[(int)GfxType.HitGfxSlipDown].CreateOne(position, _lpfnHideInHierarchy);
            }
        }
    }

    public GameObject CreateHitLongGfx(AerationNote mark, NoteController.NoteVisual hitEnd)
    {
        if (IsCutVersion)
        {
            return null;
        }
        Vector3 position = (null != hitEnd.ShowObject()) ? hitEnd.ShowObject().transform.position : Vector3.zero;
        if (mark.IsFrozen() && (mark.AerationCount() > 0))
        {
            _PlayAerationEnd(position);
        }

        if (mark.AerationCount() > 0)
        {
            return _gfxPools[(int)GfxType.HitGfxLongAeration].CreateOne(position, _lpfnHideInHierarchy);
        }
        else
        {
            return _gfxPools[(int)GfxType.HitGfxLong].CreateOne(position, _lpfnHideInHierarchy);
        }
    }

    /// <summary>
    /// Only type is used: it is passed to the play room controller, and no effect is spawned here.
    /// </summary>
    public void CreateJudgeGfx(JudgeType type, AerationNote mark, NoteController.NoteVisual hitEnd, GameObject goPosition)
    {
        ListItems.PlayRoomController cs = ListItems.UIControllerProvider.GetPlayRoom();
        cs.ShowJudgeResult(type);
    }

    public GameObject CreateApertureAeration(bool hasPartner)
    {
        if (IsCutVersion)
        {
            return null;
        }
        if (hasPartner)
        {
            return _gfxPools[(int)GfxType.ApertureAerationPartner].CreateOne(Vector3.zero, _lpfnAddAutoScale);
        }
        else
        {
            return _gfxPools[(int)GfxType.ApertureAeration].CreateOne(Vector3.zero, _lpfnAddAutoScale);
        }
    }

    /// <summary>
    /// The cut version maps long with partner to b, long alone to a, short with partner to d and
    /// short alone to c. It returns before any GfxType index is used.
    /// </summary>
    public GameObject CreateLifeTimeAeration(bool isLong, bool hasPartner)
    {
        if (IsCutVersion)
        {
            if (isLong)
            {
                if (hasPartner)
                {
                    return _gfxPools[(int)CutGfxType.b].CreateOne(Vector3.zero, _lpfnAddAutoScale);
                }
                else
                {
                    return _gfxPools[(int)CutGfxType.a].CreateOne(Vector3.zero, _lpfnAddAutoScale);
                }
            }
            else
            {
                if (hasPartner)
                {
                    return _gfxPools[(int)CutGfxType.d].CreateOne(Vector3.zero, _lpfnAddAutoScale);
                }
                else
                {
                    return _gfxPools[(int)CutGfxType.c].CreateOne(Vector3.zero, _lpfnAddAutoScale);
                }
            }
        }

        if (isLong)
        {
            if (hasPartner)
            {
                return _gfxPools[(int)GfxType.LongLifeTimeAerationPartner].CreateOne(Vector3.zero, _lpfnAddAutoScale);
            }
            else
            {
                return _gfxPools[(int)GfxType.LongLifeTimeAeration].CreateOne(Vector3.zero, _lpfnAddAutoScale);
            }
        }
        if (hasPartner)
        {
            return _gfxPools[(int)GfxType.LifeTimeAerationPartner].CreateOne(Vector3.zero, _lpfnAddAutoScale);
        }
        else
        {
            return _gfxPools[(int)GfxType.LifeTimeAeration].CreateOne(Vector3.zero, _lpfnAddAutoScale);
        }
    }

    /// <summary>
    /// In the cut version, e is index 4 of the smaller pool array.
    /// </summary>
    public GameObject CreateNoteConnetion()
    {
        if (IsCutVersion)
        {
            return _gfxPools[(int)CutGfxType.e].CreateOne(Vector3.zero, _lpfnAddAutoScale);
        }
        return _gfxPools[(int)GfxType.NoteConnection].CreateOne(Vector3.zero, _lpfnAddAutoScale);
    }

    /// <summary>
    /// direction must be below the length of that kind's prefab array; a null pool yields null.
    /// </summary>
    public GameObject CreateShowObject(StarVisualKind showType, int direction, Vector3 notePosition)
    {
        EffectPool goPool = _noteShowObjectPools[(int)showType][direction];
        if (goPool != null)
        {
            return goPool.CreateOne(notePosition, _lpfnAddAutoScale);
        }
        return null;
    }

    public void CreateSideShadowCombine(Vector3 position)
    {
        if (IsCutVersion)
        {
            return;
        }
        GfxType gfxType = GfxType.SideShadowCombine;
        EffectPool goPool = _gfxPools[(int)gfxType];
        goPool.CreateOne(position, _lpfnHideInHierarchy);
    }
}
