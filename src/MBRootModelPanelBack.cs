/*
 * Keeps the template backdrop that model panels clone, with Instance set in Awake and cleared in
 * OnDestroy. StartOnce must run before PanelModelBack is read: it keeps the object across scene
 * loads, deactivates its children and finds the child panel_modelPanelBack.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 控制模半透明遮挡的深度，为UI日后加入层面上做扩展.
/// 挂载在一个非激活的GameObject上.实现唯一化.
/// </summary>
class MBRootModelPanelBack : MonoBehaviour, App.Layout.IAlphaTarget
{
    private GameObject _panelModelBack;

    public GameObject PanelModelBack
    {
        get { return _panelModelBack; }
    }

    public static MBRootModelPanelBack Instance { get; private set; }

    public static void Initialise(GameObject root)
    {
        root.AddComponent<MBRootModelPanelBack>();
    }

    public void StartOnce()
    {
        DontDestroyOnLoad(gameObject);
        NGUITools.SetActiveChildren(gameObject, false);

        // 查找子物件
        _FindGameObjects();
    }

    /// <summary>
    /// 查找子物件
    /// </summary>
    private void _FindGameObjects()
    { 
        _panelModelBack = this.transform.Find("panel_modelPanelBack").gameObject;
    }

    void Awake()
    { 
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public void ShowPanelModelBack(bool isShow)
    {
        if (null != _panelModelBack)
        {
            NGUITools.SetActive(_panelModelBack, isShow);
        }
    }

    /// <summary>
    /// Returns false, and ShowPanelModelBack does nothing, until StartOnce has found the backdrop.
    /// </summary>
    public bool IsPanelModelBack()
    {
        if (null != _panelModelBack)
        {
            return _panelModelBack.activeSelf;
        }
        return false;
    }

    /// <summary>
    /// Coroutine that waits for both loads of the UImodelPanelBack scene.
    /// </summary>
    public static System.Collections.IEnumerator LoadLevel()
    {
        yield return Game.StartCoroutine(App.Layout.UiLoader.LoadLevelWithFlag("UImodelPanelBack", false));
        yield return Game.StartCoroutine(App.Layout.UiLoader.LoadLevel("UImodelPanelBack"));
    }
}
