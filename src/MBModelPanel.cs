/*
 * Gives each enabled panel its own copy of the shared semi-transparent backdrop from
 * MBRootModelPanelBack, placed on the panel's layer and drawn by the matching UI camera. The copy
 * is destroyed when the panel is disabled or destroyed. Nothing is built while
 * MBRootModelPanelBack.Instance is null.
 */
using UnityEngine;

/// <summary>
/// 新开窗口就把原来的遮挡住
/// 关掉就还原
/// 最多加上一个黑色遮挡的背景
/// </summary>
[AddComponentMenu("NGUI/UIEx/ModelPanel")]
class MBModelPanel : MonoBehaviour
{
    private const string modelTag = "ModelPanel";

    private GameObject _modelPanel;

    // Use this for initialization
    void Awake()
    {
        gameObject.tag = modelTag;
    }

    void OnEnable()
    {
        // The field is not cleared after OnDisable, but once Unity has destroyed the copy, the
        // reference compares equal to null, so a later enable builds a new one.
        if (null == _modelPanel)
        {
            if (null != MBRootModelPanelBack.Instance) // 设计好后 MBRootModelPanelBack 应该肯定实例化.
            {
                // The layer and camera list are written onto the template before cloning, so the
                // copy inherits them. A layer other than UI1 to UI6 leaves the entry at the enum's
                // zero value.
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
                }

                MBRootModelPanelBack.Instance.PanelModelBack.GetComponent<MBUIPanel>().Cameras = cams;
                _modelPanel = Instantiate(MBRootModelPanelBack.Instance.PanelModelBack);

                _modelPanel.transform.parent = MBRootModelPanelBack.Instance.transform;
                ExtendedTransform.SetLocalTransform(_modelPanel.transform, MBRootModelPanelBack.Instance.PanelModelBack.transform);
            }
        }

        if (null != _modelPanel)
        {
            NGUITools.SetActive(_modelPanel, true);
        }
    }

    void OnDisable()
    {
        if (null != _modelPanel)
        {
            DestroyObject(_modelPanel);
        }
    }

    void OnDestroy()
    {
        if (null != _modelPanel)
        {
            DestroyObject(_modelPanel);
        }
    }
}
