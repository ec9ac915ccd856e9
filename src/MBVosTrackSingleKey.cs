/*
 * Drives one of seven key lanes. It finds its named children, spawns queued mark objects as they
 * come into view, shows the key state on the button and hit track, and creates hit effects. Lanes
 * enter a static table by index at Start. Marks queued for a lane that has not started are kept as
 * callbacks in a second table and run once when that lane starts.
 */
using System;
using Activities;
using UnityEngine;

class MBVosTrackSingleKey : MonoBehaviour
{
    /// <summary>
    /// Enum.GetNames lists these in declared order, and each value indexes the child array built
    /// from those names, so the order must match.
    /// </summary>
    enum ChildName
    {
        GfxHitOnce,            // 打击点物体
        GfxHitLong,            // 打击线物体
        MarkHitOnce,        // 打击点标记物体
        MarkHitLong,        // 打击线标记物体
        Button,                // 按钮
        HitTrack,                // 按下准线
    }

    public delegate void StartCallback(MBVosTrackSingleKey track);

    public int index;

    public KeyCode key;

    static readonly MBVosTrackSingleKey[] _tracks = new MBVosTrackSingleKey[7];

    static readonly StartCallback[] _OnStarts = new StartCallback[7];

    // 控件
    MarkSpawner _markHitObjectCreator;        // 标记物体制造器
    GameObject[] _children;
    /// <summary>
    /// Only the latest long hit effect is kept, and Update destroys it once the key is up.
    /// </summary>
    GameObject _goHitLong;                            // 正在按住的长条
    UISprite _button;
    UISprite _hitTrack;

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    private void _Validate()
    {
        var track = _tracks[index];
        if(track != null)
        {
            Debug.LogError("Invalid index= " + index);
        }
    }

    void Start ()
    {
        _tracks[index] = this;

        _children = gameObject.GetDirectChildren(Enum.GetNames(typeof(ChildName)));
        if(_children != null)
        {
            var goButton = _children[(int) ChildName.Button];
            if (null != goButton)
            {
                _button = goButton.GetComponent<UISprite>();
            }

            var goHitTrack = _children[(int)ChildName.HitTrack];
            if (null != goHitTrack)
            {
                _hitTrack = goHitTrack.GetComponent<UISprite>();
            }


            _markHitObjectCreator = new MarkSpawner(
                _children[(int) ChildName.MarkHitOnce],
                _children[(int) ChildName.MarkHitLong]);
        }

        // Pending callbacks run once and the slot is then cleared, so marks queued before this
        // lane started reach its spawner.
        if (_OnStarts[index] != null)
        {
            _OnStarts[index](this);
            _OnStarts[index] = null;
        }
	}
	
	void Update ()
	{
        // Spawning runs every frame before the key checks, so marks appear as soon as they enter
        // view.
        if (_markHitObjectCreator != null)
            _markHitObjectCreator.SpawnVisible();

        bool keyDown = Input.GetKey(key);

        if (null != _button)
        {
            _button.color = keyDown ? Color.gray : Color.white;
        }
        if(null != _hitTrack)
        {
            _hitTrack.enabled = keyDown;
        }

        // 删除之前残余的长条
        if (null != _goHitLong && !keyDown)
        {
            Destroy(_goHitLong);
        }
	}

    private static MBVosTrackSingleKey _GetTrackByIndex(int idxTrack)
    {
        // Out-of-range indexes give null, as does a lane that has not started.
        return idxTrack >= _tracks.Length || idxTrack < 0 
            ? null
            : _tracks[idxTrack];
    }

    public static void TryCreateMarkHit(int idxTrack, HitMark mark)
    {
        var track = _GetTrackByIndex(idxTrack);
        if (null != track)
        {
            track._markHitObjectCreator.Enqueue(mark);
        }
        else
        {
            // The callback captures this mark, and repeated calls chain onto one multicast
            // delegate, so every mark is enqueued in call order.
            _OnStarts[idxTrack] += theTrack =>
            {
                theTrack._markHitObjectCreator.Enqueue(mark);
            };
        }
    }

    /// <summary>
    /// Whether the key of a started lane is held; false for a lane that has not started.
    /// </summary>
    public static bool IsKeyDown(int idxTrack)
    {
        var track = _GetTrackByIndex(idxTrack);
        return null != track && Input.GetKey(track.key);
    }

    public static void OnKeyDown(int idxTrack, HitMark mark)
    {
        var track = _GetTrackByIndex(idxTrack);
        if (null != track)
        {
            track._OnKeyDown(mark);
        }
    }

    /// <summary>
    /// 创建Hit表现
    /// </summary>
    private void _OnKeyDown(HitMark mark)
    {
        if (mark == null)
        {
            return;
        }

        var childName = mark.IsLong()
            ? ChildName.GfxHitLong
            : ChildName.GfxHitOnce;
        var goPrefab = _children[(int) childName];
        if (null != goPrefab)
        {
            var goClone = goPrefab.Clone();
            if (mark.IsLong())
            {
                // Only long effects are tracked here; single-hit clones are not kept.
                _goHitLong = goClone.gameObject;
            }
        }
    }
}
