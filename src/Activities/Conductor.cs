/*
 * Holds one shared instance, reached through Instance, Current or Effects, that records the tempo
 * source, tempo, beat index and audio level its setters receive, and owns the dance's effect
 * pools: a by-name table, a single prefab pool and three glow-ring pools. CreateEffect and
 * CreateGlowRing hand out copies; ReleaseAll frees the pools and empties the table, so
 * CreateEffect returns null afterwards until SetPrefabEffectComTable supplies a new table.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Activities
{
    /// <summary>
    /// Takes the tempo source, beats and audio level, and keeps the effect pools the dance draws
    /// from (glow rings and named effects).
    /// </summary>
    public class Conductor
    {
        public static readonly Conductor Instance = new Conductor();

        public EffectPool GlowRingCom;
        public EffectPool GlowRingCom_Enemy;
        public EffectPool GlowRingCom_Couple;

        private IBpmProvider bpmProvider;
        private float bpm;
        /// <summary>
        /// -1 until Beat is first called.
        /// </summary>
        private int beat = -1;
        private float audioLevel;
        private float audioBias;
        private EffectPool prefabEffectCom;
        private Dictionary<string, EffectPool> prefabEffectComTable = new Dictionary<string, EffectPool>();

        public static Conductor Current
        {
            get { return Instance; }
        }

        public static Conductor Effects
        {
            get { return Instance; }
        }

        public void SetBpmProvider(IBpmProvider provider)
        {
            bpmProvider = provider;
        }

        public void SetBpm(float value)
        {
            bpm = value;
        }

        public void Beat(int index)
        {
            beat = index;
        }

        public void SetAudioLevel(float level, float bias)
        {
            audioLevel = level;
            audioBias = bias;
        }

        public void SetPrefabEffectCom(EffectPool pool)
        {
            prefabEffectCom = pool;
        }

        public void SetPrefabEffectComTable(Dictionary<string, EffectPool> table)
        {
            // Kept by reference, not copied: ReleaseAll's Clear empties the caller's dictionary,
            // and GetPrefabEffectdata hands out this same live object.
            prefabEffectComTable = table;
        }

        public Dictionary<string, EffectPool> GetPrefabEffectdata()
        {
            return prefabEffectComTable;
        }

        /// <summary>
        /// A copy of the named effect, or null when no pool has that name.
        /// </summary>
        public GameObject CreateEffect(string name)
        {
            EffectPool pool;
            return prefabEffectComTable.TryGetValue(name, out pool) ? pool.Create(null) : null;
        }

        public GameObject CreateGlowRing(int vipLevel)
        {
            // A copy from GlowRingCom only, or null while it is unset.
            return GlowRingCom != null ? GlowRingCom.Create(null) : null;
        }

        /// <summary>
        /// Destroys every copy the dance's effect pools made.
        /// </summary>
        public void ReleaseAll()
        {
            foreach (EffectPool pool in prefabEffectComTable.Values)
            {
                pool.Free();
            }
            // Cleared only after the loop, since changing a dictionary while enumerating its
            // Values throws.
            prefabEffectComTable.Clear();
            // Any of these four may never have been assigned, so null ones are skipped.
            foreach (EffectPool pool in new EffectPool[] { prefabEffectCom, GlowRingCom, GlowRingCom_Enemy, GlowRingCom_Couple })
            {
                if (pool != null)
                {
                    pool.Free();
                }
            }
        }
    }
}
