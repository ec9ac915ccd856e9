/*
 * Returns per-type equipment scales from the EquipScales config, loading the config on first use
 * and caching each found entry by type. A missing config or type yields 0.07 on every axis, and
 * neither case is cached, so later calls retry the load or scan again.
 */
using UnityEngine;
using System.Collections.Generic;

using Metadata;

namespace Gameplay {
    internal static class EquipScaleLookup {
        private static Metadata.EquipScales equipscales;

        private static Dictionary<int, Metadata.EquipScale> badaiequipscales = new Dictionary<int, Metadata.EquipScale>();

        public static Vector3 GetEquipScale(int type) {
            if (equipscales == null) {
                equipscales = Metadata.Config.Item<Metadata.EquipScales>();
                if (equipscales == null) {
                    return new Vector3(0.07f, 0.07f, 0.07f);
                }
            }
            EquipScale target = null;
            badaiequipscales.TryGetValue(type, out target);
            if (target == null) {
                // A linear scan keeps the first entry whose type matches.
                foreach (EquipScale scale in equipscales.scales) {
                    if (type != scale.type) {
                        continue;
                    }
                    target = scale;
                    badaiequipscales.Add(type, scale);
                    break;
                }
            }
            if (target == null) {
                return new Vector3(0.07f, 0.07f, 0.07f);
            }
            return new Vector3(target.scale.x, target.scale.y, target.scale.z);
        }
    }
}
