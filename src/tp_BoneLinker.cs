/*
 * Attaches this object, plus one clone of it for each further bone name, to the bones named in
 * linkBone. Start makes the clones, then attaches through debugPlayer's child bones when
 * debugPlayer is set, or else through TargetPlayer.AttachToBone. Setting TargetPlayer and each
 * OnEnable repeat the attachment. OnDisable, OnEnable and OnDestroy pass deactivation, activation
 * and destruction on to the clones, while index 0 is this object itself.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 骨骼连接器.
/// 
/// 将该脚本挂在一个GameObject上来让它与另一个GameObject上的特定骨骼节点挂接.
/// 
/// 主要用于把一些人物物品物件或装备挂接在人物骨骼的指定节点上来进行重绑定设置.
/// </summary>
[AddComponentMenu("ArtCode/Bone Linker")]
class tp_BoneLinker : MonoBehaviour
{
    #region func

    void Start()
    {
        // linkBone needs at least one entry, since index 0 is filled at once. Example: three names
        // put this object on the first bone and two clones on the others.
        _clones = new GameObject[linkBone.Length];
        _clones[0] = gameObject;

        for (int i = 1; i < linkBone.Length; ++i)
        {
            var clone = Instantiate(gameObject);
            _clones[i] = clone;
            // The clone's copy of this component is removed, so clones do not make or manage
            // clones themselves.
            Destroy(_clones[i].GetComponent<tp_BoneLinker>());
        }

        // Set only now, so _StartForDebug does nothing until the clones exist, whether it is
        // reached from OnEnable (which runs before Start) or from the TargetPlayer setter.
        afterClone = true;
        if (null != debugPlayer)
        {
            _StartForDebug();
        }
        else
        {
            _StartForGame();
        }

        for (int i = 1; i < linkBone.Length; ++i)
        {
            if (null != _clones[i])
            {
                _clones[i].SetActiveDeeply(true);
            }
        }
    }

    void OnDisable()
    {
        for (int i = 1; i < linkBone.Length; ++i)
        {
            if (_clones != null && null != _clones[i])
            {
                _clones[i].SetActiveDeeply(false);
            }
        }
    }

    void OnEnable()
    {
        if (null != debugPlayer)
        {
            _StartForDebug();
        }
        else
        {
            _StartForGame();
        }

        for (int i = 1; i < linkBone.Length; ++i)
        {
            if (null != _clones && null != _clones[i])
            {
                _clones[i].SetActiveDeeply(true);
            }
        }
    }

    void OnDestroy()
    {
        if (null == linkBone)
        {
            return;
        }
        for (int i = 1; i < linkBone.Length; ++i)
        {
            if (null != _clones && null != _clones[i])
            {
                Destroy(_clones[i]);
            }
        }
    }

    void _StartForDebug()
    {
        if (!afterClone)
        {
            return;
        }

        for (int i = 0; i < linkBone.Length; ++i)
        {
            var name = linkBone[i];
            Transform bone = debugPlayer.transform.GetChildByName(name);

            _AttachToBone(bone, _clones[i].transform, linkPosition, linkRotation, smooth, smoothFactor);
        }
    }

    void _StartForGame()
    {
        if (null == TargetPlayer)
        {
            return;
        }

        for (int i = 0; i < linkBone.Length; ++i)
        {
            var name = linkBone[i];
            // Empty names and missing clones are skipped, and smooth is always passed as false
            // here, unlike in the debug path.
            if (!name.IsNullOrEmpty() && null != _clones && null != _clones[i])
            {
                TargetPlayer.AttachToBone(name, _clones[i].transform, linkPosition, linkRotation, false, smoothFactor);
            }
        }
    }

    public static void _AttachToBone(Transform bone, Transform go, XYZBool pos, XYZBool rotation, bool smooth, float smoothFactor)
    {
        // Reuses a tp_ObjectLinker already on the object, so repeated calls re-initialise it
        // rather than stacking components.
        var linker = go.gameObject.GetComponent<tp_ObjectLinker>();

        if (null == linker)
        {
            linker = go.gameObject.AddComponent<tp_ObjectLinker>();
        }

        linker.Init(pos, rotation, new[] { bone });

        linker.Smooth = smooth;
        linker.SmoothFactor = smoothFactor;
    }
    #endregion

    public GameObject debugPlayer;

    public bool smooth;
    public float smoothFactor = 0.5f;

    public string[] linkBone;
    public XYZBool linkPosition;
    public XYZBool linkRotation;

    GameObject[] _clones;

    bool afterClone = false;

    DanceGame.AvatarBase _targetPlayer;
    public DanceGame.AvatarBase TargetPlayer
    {
        get { return _targetPlayer; }
        set
        {
            _targetPlayer = value;
            if (null != debugPlayer)
            {
                _StartForDebug();
            }
            else
            {
                // A coroutine can only start on an active object, so an inactive object is
                // attached at once, while an active one waits one frame first.
                if (gameObject.GetActive())
                {
                    StartCoroutine(_CoStartForGame());
                }
                else
                {
                    _StartForGame();
                }
            }
        }
    }

    IEnumerator _CoStartForGame()
    {
        yield return null;
        _StartForGame();
    }
}
