/*
 * Registers the listed UI cameras with CameraManager while the panel is enabled and removes them
 * when it is disabled, refreshing the manager each time. A panel marked IsModel is also tagged
 * ModelPanel and gets its own clone of the shared backdrop on its layer. It also hides another
 * tagged object found on the same layer. On disable, every handler linked through AddLinkWindow is
 * called with false.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("NGUI/UIEx/MBUIPanel")]
public class MBUIPanel : MonoBehaviour
{
    private const string modelTag = "ModelPanel";

    private GameObject _modelPanel;
    public ActivityControllers.TrackEvent[] Cameras;

    public bool IsModel;

    /// <summary>
    /// Keyed by the root's full path; a second link for the same path is ignored, and the first
    /// handler is kept.
    /// </summary>
    private Dictionary<string, VisibilityHandler> _panels = new Dictionary<string, VisibilityHandler>();

    // Use this for initialization
    void Awake()
    {
        if (IsModel)
        {
            gameObject.tag = modelTag;
        }
    }

    void OnEnable()
    {
        foreach (var c in Cameras)
        {
            ActivityControllers.CameraManager.GetInstance().AddCamera(c);
        }
        ActivityControllers.CameraManager.GetInstance().Refresh();

        if (IsModel)
        {
            if (null == _modelPanel)
            {
                ExtendedGameObject.SetLayerRecursively(MBRootModelPanelBack.Instance.PanelModelBack, LayerMask.LayerToName(gameObject.layer));
                ActivityControllers.TrackEvent[] cams = new ActivityControllers.TrackEvent[1];
                switch (LayerMask.LayerToName(gameObject.layer))
                {
                    case "UI1":
                        cams[0] = ActivityControllers.TrackEvent.UI1;
                        break;
                    case "UI2":
                        cams[0] = ActivityControllers.TrackEvent.UI2;
                        break;
                    case "UI3":
                        cams[0] = ActivityControllers.TrackEvent.UI3;
                        break;
                    case "UI4":
                        cams[0] = ActivityControllers.TrackEvent.UI4;
                        break;
                    case "UI5":
                        cams[0] = ActivityControllers.TrackEvent.UI5;
                        break;
                    case "UI6":
                        cams[0] = ActivityControllers.TrackEvent.UI6;
                        break;
                    case "UI7":
                        cams[0] = ActivityControllers.TrackEvent.UI7;
                        break;
                }

                // The template's own MBUIPanel gets the camera list, so the clone, also an
                // MBUIPanel, adds that camera when it is enabled. This switch also maps UI7.
                MBRootModelPanelBack.Instance.PanelModelBack.GetComponent<MBUIPanel>().Cameras = cams;
                _modelPanel = Instantiate(MBRootModelPanelBack.Instance.PanelModelBack);

                _modelPanel.transform.parent = MBRootModelPanelBack.Instance.transform;
                ExtendedTransform.SetLocalTransform(_modelPanel.transform, MBRootModelPanelBack.Instance.PanelModelBack.transform);
            }

            // Only the one object the tag lookup returns is checked. It is left alone if it is
            // this panel or is on another layer.
            GameObject go = GameObject.FindGameObjectWithTag(modelTag);
            if (null != go)
            {
                if(go.layer == gameObject.layer && go != gameObject)
                {
                    NGUITools.SetActive(go, false);
                }                
            }

            if (null != _modelPanel)
            {
                NGUITools.SetActive(_modelPanel, true);
            }
        }
    }

    void OnDisable()
    {
        foreach (var c in Cameras)
        {
            ActivityControllers.CameraManager.GetInstance().RemoveCamera(c);
        }
        ActivityControllers.CameraManager.GetInstance().Refresh();

        if (IsModel)
        {
            if (null != _modelPanel)
            {
                DestroyObject(_modelPanel);
            }
            // Cleared here so the next enable always clones a fresh backdrop.
            _modelPanel = null;
        }

        foreach (VisibilityHandler x in _panels.Values)
        {
            x(false);
        }
    }

    void OnDestroy()
    {
        // Cameras are removed here only while the object still reports active.
        if (NGUITools.GetActive(gameObject))
        {
            foreach (var c in Cameras)
            {
                ActivityControllers.CameraManager.GetInstance().RemoveCamera(c);
            }
            ActivityControllers.CameraManager.GetInstance().Refresh();
        }
    }

    public void AddLinkWindow(GameObject root, VisibilityHandler action)
    {
        string k = ActivityControllers.UIHelper.GetFullPath(root);
        if (!_panels.ContainsKey(k))
        {
            _panels.Add(ActivityControllers.UIHelper.GetFullPath(root), action);
        }
    }

    /// <summary>
    /// Handler passed to AddLinkWindow; it is called with false when this panel is disabled.
    /// </summary>
    public delegate void VisibilityHandler(bool b);
}
