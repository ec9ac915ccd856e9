/*
 * Level listener that turns every MirrorReflection component on this object and its descendants on
 * or off by the MirroReflection flag for the level. A second behaviour adds this listener by type
 * name when it wakes.
 */
using System;
using System.Collections;
using Activities;
using UnityEngine;

public class MBGfxLevelController_Script : MonoBehaviour, ILevelListener
{
    public Component Script;

    private Type _type;

    void Awake()
    {
        // Awake runs before OnEnable, so the type is set before Register calls ChangeToLevel.
        _type = typeof (MirrorReflection);
    }

    void OnEnable()
    {
        LevelManager.Instance.Register(this);
    }

    void OnDisable()
    {
        LevelManager.Instance.Unregister(this);
    }

    public void ChangeToLevel(int level)
    {
        Transform trans = transform;
        var arrayList = new ArrayList();
        // The search is repeated on each level change, so components added since the last change
        // are included.
        _GetComponents(trans, ref arrayList);
        object[] objs = arrayList.ToArray();

        if (null != objs)
        {
            objs.ForEach(obj => ((MonoBehaviour)obj).enabled = LevelManager.GetLevelSetting().MirroReflection[level]);
        }
    }

    public bool GetVisible(GameObject go, int level, out bool visible)
    {
        visible = false;

        return false;
    }

    // 获取最终祖先
    private Transform _GetAncestor(Transform trans)
    {
        if (trans.parent == null)
            return trans;
        return _GetAncestor(trans.parent);
    }
    

    private void _GetComponents(Transform trans, ref ArrayList result)
    {
        // Children are visited depth first, so parents come before their descendants in the
        // result.
        var com = trans.gameObject.GetComponent(_type);
        if (com != null)
        {
            result.Add(com);
        }
        var count = trans.childCount;
        for (var i = 0; i < count; i++)
        {
            var child = trans.GetChild(i);
            _GetComponents(child, ref result);
        }
    }
}

public class MBGfxLevelController_Script_StartScript : MonoBehaviour
{
    void Awake()
    {
        var component = gameObject.AddComponent("MBGfxLevelController_Script") as MonoBehaviour;
        if (component)
            component.enabled = true;
    }
}
