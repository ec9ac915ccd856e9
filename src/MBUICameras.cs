/*
 * Persistent holder of the UI orthographic cameras, keyed by TrackEvent values 0 to 6 from
 * children UIOrthoCamera1 to UIOrthoCamera7. Awake builds the map and publishes the static
 * Instance, which OnDestroy clears. The FindCamera overloads map a layer to a camera through the
 * layer's name. SwitchUI toggles Game.Instance.IsShowUI, either deactivating this object or asking
 * CameraManager to show the UI again.
 */
using System.Collections.Generic;
using UnityEngine;
using ActivityControllers;

internal class MBUICameras : MonoBehaviour {
    private Dictionary<TrackEvent, GameObject> _UICamerasMap =
        new Dictionary<TrackEvent, GameObject> ();
    
    private const int ORTHO_CAMERA_NUM = 7;
	#region MonoBehaviour functions
    private void Awake () {
        DontDestroyOnLoad (gameObject);
        for (int i = 0; i < ORTHO_CAMERA_NUM; ++i) {
            // Child UIOrthoCameraN is stored under TrackEvent value N-1.
            _UICamerasMap.Add ((TrackEvent)i, transform.Find ("UIOrthoCamera" + (i + 1).ToString ()).gameObject);
        }
        Instance = this;
    }

    private void OnDestroy () {
        Instance = null;
    }

    public void SwitchUI () {
        if (null == Game.Instance) {
            return;
        }
        
        if (Game.Instance.IsShowUI) {
            Game.Instance.IsShowUI = false;
            NGUITools.SetActive (gameObject, false);
        } else {
            Game.Instance.IsShowUI = true;
            CameraManager.GetInstance ().ShowUI ();
        }
    }
	#endregion

    public Camera FindCameraForLayer (string layerName) {
        int num = 0;
        UIHelper.TryParseSuffixNumber ("UI", layerName, out num);
        // A layer named UIn picks camera n; for example, "UI3" gives TrackEvent 2. Any other name,
        // or a number out of range, falls back to TrackEvent.DEFAULT.
        if (num > 0 && num <= UICamerasMap.Count) {
            return UICamerasMap[(TrackEvent)(0 + num - 1)].camera;
        }
        return UICamerasMap[TrackEvent.DEFAULT].camera;
    }

    public Camera FindCamera (int layer) {
        // Goes through the static Instance, so Awake must have run first.
        return Instance.FindCameraForLayer (LayerMask.LayerToName (layer));
    }

    public Camera FindCamera (GameObject go) {
        return FindCamera (go.layer);
    }
    
    public Camera FindCamera(TrackEvent uitype) {
        return UICamerasMap[uitype].camera;
    }
    
    #region Property
    public Dictionary<TrackEvent, GameObject> UICamerasMap {
        get {
            return _UICamerasMap;
        }
    }

    public static MBUICameras Instance { get; set; }
    #endregion
}
