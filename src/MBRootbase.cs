using UnityEngine;
using System.Collections.Generic;
using DanceGame;
/*****************************************************
 * 
 * MBRootBase
 * 
 * UIRoot base class
 * attach it in prefab , it will get the child dialogs . record it .
 * 
 * **************************************************/
public class MBRootBase : MonoBehaviour, App.Layout.IAlphaTarget
{

    #region dlg control in UIRoot

    //all dlg component in prefab, root will create all dlgs after prefab is instantiated
    private Dictionary<string, MBDialog> __allDlg = new Dictionary<string, MBDialog>();

    //dlg set of dialogs belong to this root
    private Dictionary<string, MBDlgBase> __dlgList = new Dictionary<string, MBDlgBase>();

    /// <summary>
    /// according to Dialog component info in prefab, attach other components like LogintipDlg
    /// </summary>
    public void CreateDefaultDialog()
    {
        MBDialog[] dialogDefs = gameObject.GetComponentsInChildren<MBDialog>();
        foreach (MBDialog dlg in dialogDefs)
        {
            if (dlg.GetComponent<MBDlgBase>() == null)
            {
                CreateDialog<MBDlgBase>(dlg.name);
            }
        }
    }

    /// <summary>
    /// you can attach dialog system using your own runtime defined scipt
    /// your scipt should extends MBDlgBase :)
    /// </summary>
    /// <param name="name">name of dialog defined in prefab editor</param>
    /// <param name="type">type your defined dialog</param>
    /// <returns>reference to component just attached</returns>
    protected GameObject CreateDialog(string name, System.Type type)
    {
        MBDialog dlg = null;
        // The lookup uses the lowered name, but __allDlg is filled with Name as written in Awake,
        // so only names stored in lower case are found.
        if (__allDlg.TryGetValue(name.ToLower(), out dlg))
        {
            DialogManager.Instance().AddDialog(dlg.gameObject, type);
            // The dialog list keys by the name as passed. Dictionary.Add throws if the same name
            // is created twice.
            __dlgList.Add(name, dlg.gameObject.GetComponent<MBDlgBase>());
            return dlg.gameObject;
        }
        return null;
    }

    /// <summary>
    /// you can attach dialog system using your own runtime defined scipt
    /// your scipt should extends MBDlgBase :)
    /// </summary>
    /// <typeparam name="T">type your defined dialog</typeparam>
    /// <param name="name">name of dialog defined in prefab editor</param>
    /// <returns>reference to component just attached</returns>
    protected GameObject CreateDialog<T>(string name) where T : MBDlgBase
    {
        MBDialog dlg = null;
        if (__allDlg.TryGetValue(name.ToLower(), out dlg))
        {
            DialogManager.Instance().AddDialog(dlg.gameObject, typeof(T));
            // GetComponent returns the component AddDialog attached. If the object already had an
            // MBDlgBase, the lookup may return that one.
            __dlgList.Add(name, dlg.gameObject.GetComponent<MBDlgBase>());
            return dlg.gameObject;
        }
        Debug.LogError("Can't find dialog " + name.ToLower() + ", even case is ignored");
        return null;
    }
    #endregion

    #region Root management
    /// <summary>
    /// would be called very one time root's gameObject is created
    /// </summary>
    public void StartOnce()
    {
        Debug.Log("+++++start once of " + gameObject.name + " is called+++++");
        MBDialog[] dialogDefs = gameObject.GetComponentsInChildren<MBDialog>();
        foreach (MBDialog dlg in dialogDefs)
        {
            if (dlg.GetComponent<MBDlgBase>() == null)
            {
                CreateDialog<MBDlgBase>(dlg.name);
            }
        }
        OnDialogCreated();

        // Only direct children are started; a dialog nested deeper gets no StartOnce and stays not
        // ready.
        foreach (Transform child in transform)
        {
            MBDlgBase dlg = child.gameObject.GetComponent<MBDlgBase>();
            if (dlg != null)
            {
                dlg.StartOnce();
            }
        }
        OnPostInit();


        //each root should register them to DialogManager
        DialogManager.Instance().CacheComponent(this);

        //root object will be auto mark as do not destroy
        string levelName = UIRootObjectMananger.GetLevelName(gameObject);
        if (ExtendedString.IsNullOrEmpty(levelName) == false)
        {
            // Roots at level priority 2 are left to be destroyed on scene load; other roots with a
            // level name survive it.
            if (DialogManager.Instance().GetLevelPriority(levelName) != 2)
            {
                DontDestroyOnLoad(gameObject);
            }
        }
        
    }

    void Awake()
    {
        // The root registers with the manager before its dialogs wake.
        DialogManager.RegisterRoot(this);

        MBDialog[] dialogDefs = gameObject.GetComponentsInChildren<MBDialog>();
        foreach (MBDialog dlg in dialogDefs)
        {
            // If two dialogs share a Name, the first one found keeps the entry.
            if (__allDlg.ContainsKey(dlg.Name))
            {
                continue;
            }
            __allDlg.Add(dlg.Name, dlg);
        }

        __destroyScript = gameObject.AddComponent<DynamicDestroyRoot>();
        __destroyScript.UIRoot = this;

        OnPreInit();
    }

    /// <summary>
    /// show all dlgs in this root, used for debugging problems caused by dlg lazy-loading mechanism,
    /// not used by any script
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowAll(bool isShow)
    {
        if (gameObject == null)
        {
            return;
        }
        // GetComponentsInChildren skips inactive objects by default, so hidden dialogs are not
        // visited.
        MBDlgBase[] dlgs = gameObject.GetComponentsInChildren<MBDlgBase>();
        foreach (MBDlgBase dlg in dlgs)
        {
            if (dlg != null)
            {
                dlg.Show(isShow);
            }
        }
    }

    /// <summary>
    /// release all dlgs in this root
    /// </summary>
    public void Release()
    {
        // Dialogs are only hidden here; their own Release is not called.
        ShowAll(false);

        OnRelease();
    }
    #endregion

    #region get dialog by name(with out types)
    /// <summary>
    /// get dialog with specified name 
    /// </summary>
    /// <param name="name">dlg name</param>
    /// <returns></returns>
    public MBDlgBase GetDialog(string name)
    {
        MBDlgBase dlg = null;
        if (__dlgList.TryGetValue(name, out dlg))
        {
            return dlg;
        }
        return null;
    }
    #endregion

    #region event can be used to load resource before dlg script start

    /// <summary>
    /// called every time root is created
    /// functions used in this body should be put under #if def region
    /// if the script is not for a specified platform
    /// for example
    /// #if (!UNITY_ANDROID && !UNITY_IPHONE)
    /// {
    ///     ShowAll(false);
    /// }
    /// #endfif
    /// </summary>
    protected virtual void OnPreInit()
    {

    }
    protected virtual void OnPostInit()
    {

    }
    protected virtual void OnRelease()
    {
    }
    protected virtual void OnDialogCreated()
    {

    }
    #endregion

    #region properties can be used to retrieve field above
    public Dictionary<string, MBDlgBase> AllDlg
    {
        get
        {
            return __dlgList;
        }
    }
    #endregion

    #region destory root when levelup

    private DynamicDestroyRoot __destroyScript = null;

    /// <summary>
    /// property to control delay destroy roots
    /// </summary>
    public float LifeTime
    {
        get
        {
            // -1 means no timed destroy, either because there is no destroy script or because
            // NoDestroy is set.
            if (__destroyScript == null || __destroyScript.NoDestroy == true)
            {
                return -1f;
            }
            return __destroyScript.LifeTime;
        }
        set
        {
            if (__destroyScript != null)
            {
                // Zero or a negative value turns off timed destroy and leaves the stored LifeTime
                // as it was.
                if (value > 0f)
                {
                    __destroyScript.LifeTime = value;
                    __destroyScript.NoDestroy = false;
                }
                else
                {
                    __destroyScript.NoDestroy = true;
                }
            }
        }
    }
    #endregion
}
