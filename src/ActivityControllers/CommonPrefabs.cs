/*
 * Holds one process-wide set of UI and effect prefabs in static fields, reached through the
 * Instance singleton's properties. Every setter ignores null. The Dancer, NamedPrefabs and
 * LoverGlowRings setters also build EffectPool objects from the prefabs and hand them to
 * Conductor.Instance, so assigning those properties does more than store the value.
 * LoadCommonPrefabs is the coroutine that loads the common-data scene and then starts MBCollector.
 * ReleaseAll clears the stored prefabs and destroys the two destroyable objects.
 */
using UnityEngine;
using Activities;
using App.Layout;
using Object = UnityEngine.Object;

namespace ActivityControllers
{
    internal class CommonPrefabs
    {
        /// <summary>
        /// These two are per-object fields, unlike the static prefabs below; ReleaseAll sets them
        /// to null without destroying them.
        /// </summary>
        public GameObject panelRoot = null;
        public GameObject panelRootAlt = null;
        /// <summary>
        /// ReleaseAll destroys both with DestroyImmediate, B first and then A.
        /// </summary>
        public GameObject destroyableA;
        public GameObject destroyableB;

        /// <summary>
        /// The prefab fields are static, so every CommonPrefabs object reads and writes the same
        /// storage as Instance.
        /// </summary>
        static GameObject windowPrefab = null;
        static GameObject[] framePrefabs = null;
        static GameObject dancerPrefab = null;
        static GameObject[] namedPrefabs = null;
        static GameObject[] bodyPrefabs = null;
        static GameObject[] loverGlowRingPrefabs = null;
        static GameObject targetPrefab = null;
        static GameObject[] cameraPrefabs = null;
        static GameObject[] panelPrefabs = null;
        static GameObject markerPrefab = null;

        public GameObject[] Panels
        {
            get { return panelPrefabs; }
            set
            {
                if (value == null)
                    return;

                panelPrefabs = value;
            }
        }

        public GameObject[] Cameras
        {
            get { return cameraPrefabs; }
            set
            {
                if (value == null)
                    return;

                cameraPrefabs = value;
            }
        }

        public GameObject Window
        {
            get { return windowPrefab; }
            set
            {
                if (value == null)
                    return;

                windowPrefab = value;
            }
        }

        public GameObject[] Frames
        {
            get { return framePrefabs; }
            set
            {
                if (value == null)
                    return;

                // An array whose first slot is null is also ignored, leaving the earlier frames in
                // place.
                if (value[0] == null)
                    return;

                framePrefabs = value;
            }
        }

        public GameObject Dancer
        {
            get { return dancerPrefab; }
            set
            {
                if (value == null)
                    return;

                dancerPrefab = value;
                Conductor.Instance.SetPrefabEffectCom(EffectPool.Create(value));
            }
        }

        public GameObject Marker
        {
            get { return markerPrefab; }
            set
            {
                if (value == null)
                    return;

                markerPrefab = value;
            }
        }

        public GameObject[] NamedPrefabs
        {
            get { return namedPrefabs; }
            set
            {
                if (value == null)
                    return;

                namedPrefabs = value;
                // A fresh dictionary is handed to the conductor first. The loop then adds one pool
                // per prefab through GetPrefabEffectdata, keyed by the prefab's name.
                Conductor.Instance.SetPrefabEffectComTable(new System.Collections.Generic.Dictionary<string, EffectPool>());

                for (int i = 0; i < value.Length; i++)
                {
                    Conductor.Instance.GetPrefabEffectdata().Add(value[i].name, EffectPool.Create(value[i]));
                }
            }
        }

        public GameObject[] Bodies
        {
            get { return bodyPrefabs; }
            set
            {
                if (value == null)
                    return;

                if (value[0] == null)
                    return;

                bodyPrefabs = value;
            }
        }

        public GameObject[] LoverGlowRings
        {
            get { return loverGlowRingPrefabs; }
            set
            {
                if (value == null)
                    return;

                loverGlowRingPrefabs = value;

                Debug.Log("_DancePlayer_LoversGlowRing");

                // Reads indexes 0, 1 and 2, so the array needs at least three prefabs; they go to
                // GlowRingCom, GlowRingCom_Enemy and GlowRingCom_Couple in that order.
                Conductor.Instance.GlowRingCom = EffectPool.Create(value[0]);
                Conductor.Instance.GlowRingCom_Enemy = EffectPool.Create(value[1]);
                Conductor.Instance.GlowRingCom_Couple = EffectPool.Create(value[2]);
            }
        }

        public GameObject Target
        {
            get { return targetPrefab; }
            set
            {
                if (value == null)
                    return;

                targetPrefab = value;
            }
        }

        public static CommonPrefabs Instance = new CommonPrefabs();
        /// <summary>
        /// Waits for both level loads before starting MBCollector, and only then sets
        /// PatchConfig.IsVerified. It must be driven as a coroutine for these waits to take effect.
        /// </summary>
        public static System.Collections.IEnumerator LoadCommonPrefabs()
        {
            yield return Game.StartCoroutine(UiLoader.LoadLevelWithFlag("UIPrefabs_commonData", false));
            yield return Game.StartCoroutine(UiLoader.LoadLevel("UIPrefabs_commonData"));

            MBCollector.Instace.StartOnce();

            PatchConfig.IsVerified = true;
        }

        /// <summary>
        /// The setters return at once on null, so the prefabs are cleared by the direct writes to
        /// the static fields. The null property assignments leave them unchanged and trigger no
        /// conductor side effects. Because the fields are static, this clears them for every user
        /// of CommonPrefabs.
        /// </summary>
        public void ReleaseAll()
        {
            cameraPrefabs = null;
            Cameras = null;
            panelPrefabs = null;
            Panels = null;

            windowPrefab = null;
            Window = null;

            framePrefabs = null;
            Frames = null;

            dancerPrefab = null;
            Dancer = null;

            namedPrefabs = null;
            NamedPrefabs = null;
            Bodies = null;

            bodyPrefabs = null;
            loverGlowRingPrefabs = null;
            LoverGlowRings = null;

            targetPrefab = null;
            Target = null;

            MonoBehaviour.DestroyImmediate(destroyableB);
            MonoBehaviour.DestroyImmediate(destroyableA);
            panelRoot = null;
            panelRootAlt = null;
        }
    }
}
