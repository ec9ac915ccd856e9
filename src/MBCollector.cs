/*
 * Copies effect objects that are children of this object into the shared CommonPrefabs registry,
 * then deactivates the whole hierarchy so they act only as templates. Awake stores the component
 * in the static Instace, and StartOnce must be called afterwards to do the collection. Optional
 * groups are assigned only when a marker child exists; otherwise CommonPrefabs keeps its earlier
 * arrays. Two touch effects are detached, kept across scene loads and renamed with an "(inuse)"
 * suffix so a later run can find and replace them.
 */
using UnityEngine;
using ActivityControllers;
using App.Layout;
using Gameplay;

internal class MBCollector : MonoBehaviour,IAlphaTarget {
	public static MBCollector Instace;
	
	void Awake() {
		// Only the most recently woken collector is kept in Instace.
		Instace = this;
	}
	
	public void StartOnce() {
		// These assignments are unconditional, so they overwrite values left by an earlier
		// collection.
		CommonPrefabs.Instance.Window = ExtendedGameObject.GetChildByName(gameObject, "P_chengxu_shahua");
		CommonPrefabs.Instance.Frames = new GameObject[]
		{ExtendedGameObject.GetChildByName(gameObject, "chengxu_guangquan01_shan"), ExtendedGameObject.GetChildByName(gameObject, "chengxu_guangquan01_shan3")};
		CommonPrefabs.Instance.Dancer = ExtendedGameObject.GetChildByName(gameObject, "chengxu_guangquan01");
        // VIP光圈特效
        if(ExtendedGameObject.GetChildByName(gameObject, "chengxu_gq_VIP01")!=null)
        CommonPrefabs.Instance.NamedPrefabs = new GameObject[]
		{ExtendedGameObject.GetChildByName(gameObject, "chengxu_gq_VIP01"), ExtendedGameObject.GetChildByName(gameObject, "chengxu_gq_VIP02"),
            ExtendedGameObject.GetChildByName(gameObject, "chengxu_gq_VIP03"), ExtendedGameObject.GetChildByName(gameObject, "chengxu_gq_VIP04")};

        // 光圈特效
        if (ExtendedGameObject.GetChildByName(gameObject, "chengxu_qlms_gq_shan01") != null)
            CommonPrefabs.Instance.Bodies = new GameObject[]
		    {ExtendedGameObject.GetChildByName(gameObject, "chengxu_qlms_gq_shan01"), ExtendedGameObject.GetChildByName(gameObject, "chengxu_qlms_gq_shan02")
            };
        // 气浪光圈特效
        if (ExtendedGameObject.GetChildByName(gameObject, "chengxu_qlms_gq_hong") != null)
            CommonPrefabs.Instance.LoverGlowRings = new GameObject[]
		    {ExtendedGameObject.GetChildByName(gameObject, "chengxu_qlms_gq_hong"), ExtendedGameObject.GetChildByName(gameObject, "chengxu_qlms_gq_lv"),
                ExtendedGameObject.GetChildByName(gameObject, "chengxu_qlms_gq_lan")};

        // 新手引导箭头(有四个方向箭头)
        if (ExtendedGameObject.GetChildByName(gameObject, "chengxu_xinshouyindao_arrowRight") != null)
            CommonPrefabs.Instance.Cameras = new GameObject[]
             {ExtendedGameObject.GetChildByName(gameObject, "chengxu_xinshouyindao_arrowLeft"), 
                ExtendedGameObject.GetChildByName(gameObject, "chengxu_xinshouyindao_arrowRight"), ExtendedGameObject.GetChildByName(gameObject, "chengxu_xinshouyindao_arrowUp"),ExtendedGameObject.GetChildByName(gameObject, "chengxu_xinshouyindao_arrowDown")};

        // 电击链特效
        if (ExtendedGameObject.GetChildByName(gameObject, "p_xinshouyindao07") != null && ExtendedGameObject.GetChildByName(gameObject, "p_xinshouyindao08")!=null)
            CommonPrefabs.Instance.Panels = new GameObject[]
             {ExtendedGameObject.GetChildByName(gameObject, "p_xinshouyindao07"), ExtendedGameObject.GetChildByName(gameObject, "p_xinshouyindao08") };
        // 升级光圈
        CommonPrefabs.Instance.Target = ExtendedGameObject.GetChildByName(gameObject, "chengxu_comboshengji");

		// The player graphics config is loaded only when a PlayerGFX child exists.
		GameObject go = ExtendedGameObject.GetChildByName(gameObject, "PlayerGFX");
		if(go != null)
			Player.LoadGfxConfig(go.GetComponent<MBPlayerGfxConfig>());
		
		//通用吸附特效 
		if(CommonPrefabs.Instance.destroyableA == null)
		{
			// If this hierarchy lacks the child, the copy kept from an earlier run, found by its
			// "(inuse)" name, is reused. Otherwise that old copy is destroyed and the new one is
			// set up.
			CommonPrefabs.Instance.destroyableA = ExtendedGameObject.GetChildByName(gameObject, "P_ui_kuosan");
			GameObject go_sv = GameObject.Find("P_ui_kuosan(inuse)");
			if(CommonPrefabs.Instance.destroyableA == null)
			{
				CommonPrefabs.Instance.destroyableA = go_sv;
			}
			else
			{
				if(go_sv != null)
					GameObject.Destroy(go_sv);
					
				GameObject.DontDestroyOnLoad(CommonPrefabs.Instance.destroyableA);
				MBTouchResponsor mbt = CommonPrefabs.Instance.destroyableA.AddComponent<MBTouchResponsor>();
				mbt.name += "(inuse)";
				// This effect does not follow touches, leaves its particles running and uses
				// hideDelta 1; the button effect below uses true, true and 2.
				mbt.trackTouch = false;
				mbt.stopParticle = false;
				mbt.hideDelta = 1;
				// Clearing the parent takes the effect out of this hierarchy, so the
				// SetActiveDeeply call at the end does not deactivate it.
				mbt.transform.parent = null;
			}
		}

		//通用按钮渐隐特效 
		if(CommonPrefabs.Instance.destroyableB == null)
		{
			// Same replace-or-reuse flow as above, for the second touch effect.
			CommonPrefabs.Instance.destroyableB = ExtendedGameObject.GetChildByName(gameObject, "P_gensui");
			GameObject go_sv = GameObject.Find("P_gensui(inuse)");
			if(CommonPrefabs.Instance.destroyableB == null)
			{
				CommonPrefabs.Instance.destroyableB = go_sv;
			}
			else
			{
				if(go_sv != null)
					GameObject.Destroy(go_sv);
					
				GameObject.DontDestroyOnLoad(CommonPrefabs.Instance.destroyableB);
				MBTouchResponsor mbt = CommonPrefabs.Instance.destroyableB.AddComponent<MBTouchResponsor>();
                
                
				mbt.name += "(inuse)";
				mbt.trackTouch = true;
				mbt.stopParticle = true;
				mbt.hideDelta = 2;
                
				mbt.transform.parent = null;
			}
		}
		
		//成为青铭特效 
		if(null != ExtendedGameObject.GetChildByName(gameObject, "P_root_chengweiqinglv"))
		{
			CommonPrefabs.Instance.panelRoot = ExtendedGameObject.GetChildByName(gameObject, "P_root_chengweiqinglv");
			// The found effect root is passed to CoupleManager.AutoLoadEffect for its own setup.
			CoupleManager.AutoLoadEffect((CommonPrefabs.Instance.panelRoot));
		}
		
		if(null != ExtendedGameObject.GetChildByName(gameObject, "p_dianjidimian"))
		{
			// A marker from an earlier run is destroyed first, so only one marker persists across
			// loads.
			if(CommonPrefabs.Instance.Marker != null)
				GameObject.Destroy(CommonPrefabs.Instance.Marker);
			
			CommonPrefabs.Instance.Marker = ExtendedGameObject.GetChildByName(gameObject, "p_dianjidimian");
			// Detached so the SetActiveDeeply below does not reach it, and hidden until it is
			// used.
			CommonPrefabs.Instance.Marker.transform.parent = null;
			CommonPrefabs.Instance.Marker.SetActive(false);
			GameObject.DontDestroyOnLoad(CommonPrefabs.Instance.Marker);
		}
		
		// Deactivates the collector and every child still under it, so the templates do not show
		// in the scene.
		ExtendedGameObject.SetActiveDeeply(gameObject, false);
	}
}
