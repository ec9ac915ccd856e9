/*
 * Finds which material in an array belongs to a skin type by matching each material name against a
 * regular expression from the SkinMaterials config. It also hands out the transparent material
 * from Game.Instance. The config, the per-type entries and the material are loaded on first use
 * and kept in static fields.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using System.Collections.Generic;

namespace Gameplay
{
using Material = UnityEngine.Material;

internal static class SkinMaterialResolver
{
    private static Material transparentMaterial;

    private static Metadata.SkinMaterials skinMaterials;
    private static Dictionary<int, Metadata.SkinMaterial> skinMaterialCache = new Dictionary<int, Metadata.SkinMaterial>();
    public static int FindMaterialIndex(int type, Material[] materials)
    {
        if (null == materials)
        {
            return -1;
        }
        // If the config is null, nothing is stored, so the next call tries to load it again.
        if (null == skinMaterials)
        {
            skinMaterials = Metadata.Config.Item<Metadata.SkinMaterials>();
            if (null == skinMaterials)
            {
                return -1;
            }
        }
        Metadata.SkinMaterial data = null;
        // Only the first config entry with a matching type is cached. A type with no entry is
        // never cached and is searched for again on each call.
        skinMaterialCache.TryGetValue(type, out data);
        if (null == data)
        {
            foreach (var one in skinMaterials.skinmaterials)
            {
                if (type != one.type)
                {
                    continue;
                }
                data = one;
                skinMaterialCache.Add(type, one);
                break;
            }
        }
        if (null == data)
        {
            return -1;
        }
        // Returns the first matching index. For example, names ["hair", "skin_arm"] with the
        // pattern "skin" give 1. When nothing matches, the result is -1.
        int idx = 0;
        Regex reg = new Regex(data.reg);
        foreach (var material in materials)
        {
            if (reg.IsMatch(material.name))
            {
                return idx;
            }
            idx++;
        }
        return -1;
    }

    public static Material GetTransparentMaterial()
    {
        // A null from Game.Instance is not kept, so the next call reads it again.
        if (null != transparentMaterial)
        {
            return transparentMaterial;
        }
        transparentMaterial = Game.Instance.TranparentMaterial;
        return transparentMaterial;
    }
}
}
