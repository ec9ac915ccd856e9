/*
 * Fills empty equipment slots on an AvatarBuilder with default items. The defaults come from three
 * sources: a registry of item ids per equip type filled through RegisterEquip, role-creation
 * patterns from RoleCreateConfig, and boy and girl ids from BabyChildDefaultEquipConfig. The
 * SaveDefaultEquips and SaveBabyChildEquips coroutines create ItemDisplay objects into two static
 * caches and wait until they load. The Apply methods clone a cached item when there is one and
 * otherwise create the item by id, so running the coroutines first only moves the loading earlier.
 * ApplyDefaultsByGender routes by gender and then by LifeStage to the matching Apply method.
 */
using System.Collections.Generic;
using App.Layout;

namespace Gameplay
{
internal static class DefaultEquips {
    /// <summary>
    /// Maps equip type, cast to int, to an item id. RegisterEquip fills it and ClearRegistry
    /// empties it.
    /// </summary>
    private static Dictionary<int, int> registeredEquips = new Dictionary<int, int>();
    private static Metadata.DefaultEquipConfig defaultEquipConfig = null;
    // default role resources dictionary
    private static Dictionary<int, ItemDisplay> createPatternItems = new Dictionary<int, ItemDisplay>();
    // 默认资源索引
    private static int femalePatternIndex = -1;
    /// <summary>
    /// Both indices stay at -1 until a lookup finds a pattern of that gender. While an index is
    /// negative, every call scans the patterns again.
    /// </summary>
    private static int malePatternIndex = -1;
    // BabyChildDefaultEquip
    private static Metadata.BabyChildDefaultEquipConfig babyChildConfig = null;
    // default role resources dictionary
    private static Dictionary<int, ItemDisplay> babyChildItems = new Dictionary<int, ItemDisplay>();
    // 部位优先级
    public static readonly Metadata.EquipType[] UpperEquipTypes = new Metadata.EquipType[]{
        Metadata.EquipType.Upper,
        Metadata.EquipType.UpperAll,
        Metadata.EquipType.AllBody,
        Metadata.EquipType.WholeBody,
    };
    /// <summary>
    /// Each array lists the equip types for one body area. The matching loop in ApplyDefaultEquips
    /// walks it in order and adds the registered item for every type present, so WholeBody and
    /// AllBody can be added from several areas.
    /// </summary>
    public static readonly Metadata.EquipType[] LowerEquipTypes = new Metadata.EquipType[]{
        Metadata.EquipType.Lower,
        Metadata.EquipType.LowerAll,
        Metadata.EquipType.LowerAllBody,
        Metadata.EquipType.WholeBody,
        Metadata.EquipType.AllBody,
    };
    public static readonly Metadata.EquipType[] FootEquipTypes = new Metadata.EquipType[]{
        Metadata.EquipType.Foot,
        Metadata.EquipType.LowerAll,
        Metadata.EquipType.AllBody,
    };
    public static readonly Metadata.EquipType[] HeadEquipTypes = new Metadata.EquipType[]{
        Metadata.EquipType.Head,
        Metadata.EquipType.UpperAll,
        Metadata.EquipType.AllBody,
        Metadata.EquipType.WholeBody,
    };

    /// <summary>
    /// A later registration for a type that is already present is ignored rather than replacing the
    /// stored id. The first caller after ClearRegistry wins.
    /// </summary>
    public static void RegisterEquip(int type, int itemId, LANRAREL.Common.Octets data) {
        if (!registeredEquips.ContainsKey(type)) {
            registeredEquips.Add(type, itemId);
        }
    }

    public static void ClearRegistry() {
        registeredEquips.Clear();
    }

    public static void ApplyDefaultEquips(AvatarBuilder builder) {
        if (builder == null) {
            return;
        }

        // All ten slots are read before anything is added. Each area test below therefore sees the
        // builder as it was on entry, not the items added by earlier blocks.
        ItemDisplay upper             = builder.GetItemAt(6);
        ItemDisplay lower             = builder.GetItemAt(7);
        ItemDisplay foot              = builder.GetItemAt(8);
        ItemDisplay fashionShoulder   = builder.GetItemAt(33);
        ItemDisplay fashionMedalion   = builder.GetItemAt(34);
        ItemDisplay head              = builder.GetItemAt(3);
        ItemDisplay face              = builder.GetItemAt(4);
        ItemDisplay cloak             = builder.GetItemAt(5);
        ItemDisplay tail              = builder.GetItemAt(1);
        ItemDisplay wing              = builder.GetItemAt(2);
        // 裸上身或者全裸或者没衣服
        if (head == null
                && upper == null
                && lower == null
                && foot == null
                && fashionMedalion == null
                && fashionShoulder == null) {
            // Runs only when slots 3, 6, 7, 8, 33 and 34 are all empty. Every registered type in
            // UpperEquipTypes is added in array order. For example, with Upper and AllBody
            // registered, both ids are added, Upper first.
            for (int i = 0; i < UpperEquipTypes.Length; ++i) {
                if (registeredEquips.ContainsKey((int)UpperEquipTypes[i])) {
                    builder.AddItemByIdReplacing(registeredEquips[(int)UpperEquipTypes[i]]);
                }
            }
        }

        // 裸下身或者全裸或者没衣服
        if (face == null
                && upper == null
                && foot == null
                && fashionMedalion == null
                && fashionShoulder == null) {
            // Runs only when slots 4, 6, 8, 33 and 34 are empty.
            for (int i = 0; i < LowerEquipTypes.Length; ++i) {
                if (registeredEquips.ContainsKey((int)LowerEquipTypes[i])) {
                    builder.AddItemByIdReplacing(registeredEquips[(int)LowerEquipTypes[i]]);
                }
            }
        }

        // 这货必须要初始化
        if (tail == null) {
            // Reads key 1 with the indexer, without the ContainsKey check the loops use. When slot
            // 1 is empty, key 1 must be in the registry or a KeyNotFoundException is thrown.
            builder.AddItemByIdReplacing(registeredEquips[1]);
        }

        // 未穿鞋
        if (cloak == null
                && fashionMedalion == null
                && fashionShoulder == null) {
            // Runs only when slots 5, 33 and 34 are empty.
            for (int i = 0; i < FootEquipTypes.Length; ++i) {
                if (registeredEquips.ContainsKey((int)FootEquipTypes[i])) {
                    builder.AddItemByIdReplacing(registeredEquips[(int)FootEquipTypes[i]]);
                }
            }
        }

        // 未带帽子
        if (wing == null
                && lower == null
                && upper == null
                && fashionShoulder == null) {
            // Runs only when slots 2, 6, 7 and 33 are empty.
            for (int i = 0; i < HeadEquipTypes.Length; ++i) {
                if (registeredEquips.ContainsKey((int)HeadEquipTypes[i])) {
                    builder.AddItemByIdReplacing(registeredEquips[(int)HeadEquipTypes[i]]);
                }
            }
        }
    }

    public static void ApplyCreatePattern(AvatarBuilder builder, int patternIndex) {
        Metadata.RoleCreateConfig config = Metadata.Config.Item<Metadata.RoleCreateConfig>();
        // Returns without change when the index is out of range, when the builder is null, or when
        // the pattern's gender differs from the builder's. Out of range includes the -1 that the
        // pattern lookups return when no pattern of that gender exists. The range test comes
        // first, so patterns[patternIndex] is only read with a valid index.
        if ((config.patterns.Length <= patternIndex)
                || (patternIndex < 0)
                || (builder == null)
                || (config.patterns[patternIndex].gender != builder.CharacterGender())) {
            return;
        }
        Metadata.RoleCreateConfig.RoleCreatePattern pattern = config.patterns[patternIndex];
        // gfx
        ItemDisplay upper             = builder.GetItemAt(6);
        ItemDisplay lower             = builder.GetItemAt(7);
        ItemDisplay foot              = builder.GetItemAt(8);
        ItemDisplay fashionShoulder   = builder.GetItemAt(33);
        ItemDisplay fashionMedalion   = builder.GetItemAt(34);
        ItemDisplay head              = builder.GetItemAt(3);
        ItemDisplay face              = builder.GetItemAt(4);
        ItemDisplay cloak             = builder.GetItemAt(5);
        ItemDisplay tail              = builder.GetItemAt(1);
        ItemDisplay wing              = builder.GetItemAt(2);
        List<ItemDisplay> items = new List<ItemDisplay>();
        // stitch gfx
        // 创角时, 如果装备状态为空表示需要装上创角资源, 否则设为创角时装备.

        // upper.
        if (head == null
                && upper == null
                && lower == null
                && foot == null
                && fashionMedalion == null
                && fashionShoulder == null) {
            // Prefers a clone of the item cached by SaveDefaultEquips, so the cached original is
            // never handed to the builder. If that id was not cached, it falls back to adding the
            // item by id.
            ItemDisplay item_upper = ExtendedIDictionary.Get<int, ItemDisplay>(createPatternItems, pattern.upper);
            if (item_upper != null) {
                items.AddRange(builder.AddItemReplacing(item_upper.Clone()));
            } else {
                items.AddRange(builder.AddItemByIdReplacing(pattern.upper));
            }
        }
        // lower.
        if (face == null
                && upper == null
                && foot == null
                && fashionMedalion == null
                && fashionShoulder == null) {
            ItemDisplay item_lower = ExtendedIDictionary.Get<int, ItemDisplay>(createPatternItems, pattern.lower);
            if (item_lower != null) {
                items.AddRange(builder.AddItemReplacing(item_lower.Clone()));
            } else {
                items.AddRange(builder.AddItemByIdReplacing(pattern.lower));
            }
        }
        // face.
        if (tail == null) {
            // The face part depends only on slot 1 being empty.
            ItemDisplay item_face = ExtendedIDictionary.Get<int, ItemDisplay>(createPatternItems, pattern.face);
            if (item_face != null) {
                items.AddRange(builder.AddItemReplacing(item_face.Clone()));
            } else {
                items.AddRange(builder.AddItemByIdReplacing(pattern.face));
            }
        }
        // foot.
        if (cloak == null
                && fashionMedalion == null
                && fashionShoulder == null) {
            ItemDisplay item_foot = ExtendedIDictionary.Get<int, ItemDisplay>(createPatternItems, pattern.foot);
            if (item_foot != null) {
                items.AddRange(builder.AddItemReplacing(item_foot.Clone()));
            } else {
                items.AddRange(builder.AddItemByIdReplacing(pattern.foot));
            }
        }
        // head.
        if (wing == null
                && upper == null
                && lower == null
                && fashionShoulder == null) {
            ItemDisplay item_head = ExtendedIDictionary.Get<int, ItemDisplay>(createPatternItems, pattern.head);
            if (item_head != null) {
                items.AddRange(builder.AddItemReplacing(item_head.Clone()));
            } else {
                items.AddRange(builder.AddItemByIdReplacing(pattern.head));
            }
        }
        // Destory on loaded.
        foreach (ItemDisplay item in items) {
            // Everything the Add calls returned is collected across all five parts. It is
            // destroyed and disposed only after the last builder call has finished.
            item.DestroyObject();
            item.Dispose();
        }
    }

    /// <summary>
    /// Genders other than Female and Male leave the builder untouched.
    /// </summary>
    public static void ApplyDefaultsByGender(AvatarBuilder builder) {
        if (builder == null) {
            return;
        }
        if (builder.CharacterGender() == Metadata.Gender.Female) {
            ApplyFemaleDefaults(builder);
        } else if (builder.CharacterGender() == Metadata.Gender.Male) {
            ApplyMaleDefaults(builder);
        }
    }
    // 女性默认资源
    public static void ApplyFemaleDefaults(AvatarBuilder builder) {
        if (builder == null) {
            return;
        }
        // Adult uses the first Female pattern from RoleCreateConfig, Child uses the girl ids from
        // the baby-child config, and Cradle and Infant go to their own methods. Any other stage
        // does nothing.
        switch (builder.LifeStage())
        {
        case AvatarBuilder.AgeGroup.Adult:
            ApplyCreatePattern(builder, GetFemalePatternIndex());
            break;
        case AvatarBuilder.AgeGroup.Cradle:
            ApplyPlaceholderFemale(builder);
            break;
        case AvatarBuilder.AgeGroup.Infant:
            ApplyPlaceholderFemaleAlt(builder);
            break;
        case AvatarBuilder.AgeGroup.Child:
            ApplyBabyGirlDefaults(builder);
            break;
        default:
            break;
        }
    }

    // 婴幼儿默认资源——初生期
    public static void ApplyPlaceholderFemale(AvatarBuilder builder) {
    }
    // 婴幼儿默认资源——婴儿期
    public static void ApplyPlaceholderFemaleAlt(AvatarBuilder builder) {
    }
    // 婴幼儿默认资源——幼儿期
    public static void ApplyBabyGirlDefaults(AvatarBuilder builder) {
        // GetBabyChildConfig also refreshes the static babyChildConfig field, which every lookup
        // below reads. Without this call the field could be null or out of date.
        if (GetBabyChildConfig() == null) {
            return;
        }
        // gfx
        ItemDisplay upper             = builder.GetItemAt(6);
        ItemDisplay lower             = builder.GetItemAt(7);
        ItemDisplay foot              = builder.GetItemAt(8);
        ItemDisplay fashionShoulder   = builder.GetItemAt(33);
        ItemDisplay fashionMedalion   = builder.GetItemAt(34);
        ItemDisplay head              = builder.GetItemAt(3);
        ItemDisplay face              = builder.GetItemAt(4);
        ItemDisplay cloak             = builder.GetItemAt(5);
        ItemDisplay tail              = builder.GetItemAt(1);
        ItemDisplay wing              = builder.GetItemAt(2);
        // stitch gfx
        // 创角时, 赋装时装备为空表示需要装上创角资源.

        // upper.
        if (head == null
                && upper == null
                && lower == null
                && foot == null
                && fashionMedalion == null
                && fashionShoulder == null) {
            // Uses a clone of the entry cached by SaveBabyChildEquips when one exists. Otherwise
            // it creates a new ItemDisplay from the id and hands it to the builder.
            ItemDisplay item_upper = ExtendedIDictionary.Get<int, ItemDisplay>(babyChildItems, babyChildConfig.id_upper_girl);
            if (item_upper != null) {
                builder.AddItemReplacing(item_upper.Clone());
            } else {
                builder.AddItemReplacing(ItemDisplay.Create(babyChildConfig.id_upper_girl));
            }
        }
        // lower.
        if (face == null
                && upper == null
                && foot == null
                && fashionMedalion == null
                && fashionShoulder == null) {
            ItemDisplay item_lower = ExtendedIDictionary.Get<int, ItemDisplay>(babyChildItems, babyChildConfig.id_lower_girl);
            if (item_lower != null) {
                builder.AddItemReplacing(item_lower.Clone());
            } else {
                builder.AddItemReplacing(ItemDisplay.Create(babyChildConfig.id_lower_girl));
            }
        }
        // face.
        if (tail == null) {
            ItemDisplay item_face = ExtendedIDictionary.Get<int, ItemDisplay>(babyChildItems, babyChildConfig.id_face_girl);
            if (item_face != null) {
                builder.AddItemReplacing(item_face.Clone());
            } else {
                builder.AddItemReplacing(ItemDisplay.Create(babyChildConfig.id_face_girl));
            }
        }
        // foot.
        if (cloak == null
                && fashionMedalion == null
                && fashionShoulder == null) {
            ItemDisplay item_foot = ExtendedIDictionary.Get<int, ItemDisplay>(babyChildItems, babyChildConfig.id_foot_girl);
            if (item_foot != null) {
                builder.AddItemReplacing(item_foot.Clone());
            } else {
                builder.AddItemReplacing(ItemDisplay.Create(babyChildConfig.id_foot_girl));
            }
        }
        // head.
        if (wing == null
                && upper == null
                && lower == null
                && fashionShoulder == null) {
            ItemDisplay item_head = ExtendedIDictionary.Get<int, ItemDisplay>(babyChildItems, babyChildConfig.id_head_girl);
            if (item_head != null) {
                builder.AddItemReplacing(item_head.Clone());
            } else {
                builder.AddItemReplacing(ItemDisplay.Create(babyChildConfig.id_head_girl));
            }
        }
    }
    // 男性默认资源
    public static void ApplyMaleDefaults(AvatarBuilder builder) {
        if (builder == null) {
            return;
        }
        // Mirrors ApplyFemaleDefaults: Adult uses the first Male pattern and Child uses the boy
        // ids.
        switch (builder.LifeStage())
        {
        case AvatarBuilder.AgeGroup.Adult:
            ApplyCreatePattern(builder, GetMalePatternIndex());
            break;
        case AvatarBuilder.AgeGroup.Cradle:
            ApplyPlaceholderMale(builder);
            break;
        case AvatarBuilder.AgeGroup.Infant:
            ApplyPlaceholderMaleAlt(builder);
            break;
        case AvatarBuilder.AgeGroup.Child:
            ApplyBabyBoyDefaults(builder);
            break;
        default:
            break;
        }
    }

    // 婴幼儿默认资源——初生期
    public static void ApplyPlaceholderMale(AvatarBuilder builder) {
    }
    // 婴幼儿默认资源——婴儿期
    public static void ApplyPlaceholderMaleAlt(AvatarBuilder builder) {
    }
    // 婴幼儿默认资源——幼儿期
    public static void ApplyBabyBoyDefaults(AvatarBuilder builder) {
        // Works like ApplyBabyGirlDefaults, with the boy ids in place of the girl ids.
        if (GetBabyChildConfig() == null) {
            return;
        }
        // gfx
        ItemDisplay upper             = builder.GetItemAt(6);
        ItemDisplay lower             = builder.GetItemAt(7);
        ItemDisplay foot              = builder.GetItemAt(8);
        ItemDisplay fashionShoulder   = builder.GetItemAt(33);
        ItemDisplay fashionMedalion   = builder.GetItemAt(34);
        ItemDisplay head              = builder.GetItemAt(3);
        ItemDisplay face              = builder.GetItemAt(4);
        ItemDisplay cloak             = builder.GetItemAt(5);
        ItemDisplay tail              = builder.GetItemAt(1);
        ItemDisplay wing              = builder.GetItemAt(2);
        // stitch gfx
        // 创角时, 赋装时装备为空表示需要装上创角资源.

        // upper.
        if (head == null
                && upper == null
                && lower == null
                && foot == null
                && fashionMedalion == null
                && fashionShoulder == null) {
            ItemDisplay item_upper = ExtendedIDictionary.Get<int, ItemDisplay>(babyChildItems, babyChildConfig.id_upper_boy);
            if (item_upper != null) {
                builder.AddItemReplacing(item_upper.Clone());
            } else {
                builder.AddItemReplacing(ItemDisplay.Create(babyChildConfig.id_upper_boy));
            }
        }
        // lower.
        if (face == null
                && upper == null
                && foot == null
                && fashionMedalion == null
                && fashionShoulder == null) {
            ItemDisplay item_lower = ExtendedIDictionary.Get<int, ItemDisplay>(babyChildItems, babyChildConfig.id_lower_boy);
            if (item_lower != null) {
                builder.AddItemReplacing(item_lower.Clone());
            } else {
                builder.AddItemReplacing(ItemDisplay.Create(babyChildConfig.id_lower_boy));
            }
        }
        // face.
        if (tail == null) {
            ItemDisplay item_face = ExtendedIDictionary.Get<int, ItemDisplay>(babyChildItems, babyChildConfig.id_face_boy);
            if (item_face != null) {
                builder.AddItemReplacing(item_face.Clone());
            } else {
                builder.AddItemReplacing(ItemDisplay.Create(babyChildConfig.id_face_boy));
            }
        }
        // foot.
        if (cloak == null
                && fashionMedalion == null
                && fashionShoulder == null) {
            ItemDisplay item_foot = ExtendedIDictionary.Get<int, ItemDisplay>(babyChildItems, babyChildConfig.id_foot_boy);
            if (item_foot != null) {
                builder.AddItemReplacing(item_foot.Clone());
            } else {
                builder.AddItemReplacing(ItemDisplay.Create(babyChildConfig.id_foot_boy));
            }
        }
        // head.
        if (wing == null
                && upper == null
                && lower == null
                && fashionShoulder == null) {
            ItemDisplay item_head = ExtendedIDictionary.Get<int, ItemDisplay>(babyChildItems, babyChildConfig.id_head_boy);
            if (item_head != null) {
                builder.AddItemReplacing(item_head.Clone());
            } else {
                builder.AddItemReplacing(ItemDisplay.Create(babyChildConfig.id_head_boy));
            }
        }
    }

    /// <summary>
    /// Reads the config again on every call and stores it in defaultEquipConfig. A null result
    /// signals to SaveDefaultEquips that the config is missing.
    /// </summary>
    private static Metadata.DefaultEquipConfig GetDefaultEquipConfig() {
        defaultEquipConfig = Metadata.Config.Item<Metadata.DefaultEquipConfig>();
        return defaultEquipConfig;
    }

    /// <summary>
    /// Returns a clone, so callers cannot alter the cached instance. An id that SaveDefaultEquips
    /// did not cache gives null.
    /// </summary>
    public static ItemDisplay GetPatternItem(int itemId) {
        if (createPatternItems.ContainsKey(itemId)) {
            return ExtendedIDictionary.Get(createPatternItems, itemId).Clone();
        }
        return null;
    }

    public static System.Collections.IEnumerator SaveDefaultEquips() {
        // A missing DefaultEquipConfig logs an error and ends the coroutine before any item is
        // created.
        if (GetDefaultEquipConfig() == null) {
            DebugLog.Error("DefaultEquipConfig is null!");
            yield break;
        }
        Metadata.RoleCreateConfig rcc = Metadata.Config.Item<Metadata.RoleCreateConfig>();
        for (int i = 0; i < rcc.patterns.Length; ++i) {
            Metadata.RoleCreateConfig.RoleCreatePattern pattern = rcc.patterns[i];
            // An id shared by several patterns is created only once. Existing entries are kept, so
            // running the coroutine again creates only ids that were not cached yet.
            if (!createPatternItems.ContainsKey(pattern.face)) {
                createPatternItems[pattern.face] = ItemDisplay.Create(pattern.face);
            }
            if (!createPatternItems.ContainsKey(pattern.foot)) {
                createPatternItems[pattern.foot] = ItemDisplay.Create(pattern.foot);
            }
            if (!createPatternItems.ContainsKey(pattern.head)) {
                createPatternItems[pattern.head] = ItemDisplay.Create(pattern.head);
            }
            if (!createPatternItems.ContainsKey(pattern.lower)) {
                createPatternItems[pattern.lower] = ItemDisplay.Create(pattern.lower);
            }
            if (!createPatternItems.ContainsKey(pattern.upper)) {
                createPatternItems[pattern.upper] = ItemDisplay.Create(pattern.upper);
            }
        }
        // Yields one frame at a time until each cached item reports IsDone, checking them one
        // after another. Null entries are skipped.
        foreach (ItemDisplay item in createPatternItems.Values) {
            if (item == null) continue;
            while (!item.IsDone) {
                yield return null;
            }
        }
        DebugLog.Info("-----------------------------------------SaveDefaultEquips completed");
    }

    public static System.Collections.IEnumerator SaveBabyChildEquips() {
        if (GetBabyChildConfig() == null) {
            DebugLog.Error("DefaultEquipConfig is null!");
            yield break;
        }
        // Unlike SaveDefaultEquips, each run replaces the existing entries with newly created
        // items. If a boy id and a girl id are equal, they share one key and the item from the
        // later assignment is the one kept.
        babyChildItems[babyChildConfig.id_face_boy]  = ItemDisplay.Create(babyChildConfig.id_face_boy);
        babyChildItems[babyChildConfig.id_face_girl] = ItemDisplay.Create(babyChildConfig.id_face_girl);
        babyChildItems[babyChildConfig.id_foot_boy]  = ItemDisplay.Create(babyChildConfig.id_foot_boy);
        babyChildItems[babyChildConfig.id_foot_girl] = ItemDisplay.Create(babyChildConfig.id_foot_girl);
        babyChildItems[babyChildConfig.id_lower_boy] = ItemDisplay.Create(babyChildConfig.id_lower_boy);
        babyChildItems[babyChildConfig.id_lower_girl] = ItemDisplay.Create(babyChildConfig.id_lower_girl);
        babyChildItems[babyChildConfig.id_upper_boy] = ItemDisplay.Create(babyChildConfig.id_upper_boy);
        babyChildItems[babyChildConfig.id_upper_girl] = ItemDisplay.Create(babyChildConfig.id_upper_girl);
        babyChildItems[babyChildConfig.id_head_boy]  = ItemDisplay.Create(babyChildConfig.id_head_boy);
        babyChildItems[babyChildConfig.id_head_girl] = ItemDisplay.Create(babyChildConfig.id_head_girl);
        // Yields frame by frame until every cached baby-child item reports IsDone.
        foreach (ItemDisplay item in babyChildItems.Values) {
            while (!item.IsDone) {
                yield return null;
            }
        }
    }

    /// <summary>默认女性部件集合Index</summary>
    public static int GetFemalePatternIndex() {
        // Caches the first Female index. For example, patterns with genders [Male, Female, Female]
        // give 1 here and 0 from GetMalePatternIndex. If no Female pattern exists, the scan
        // repeats on every call and -1 is returned.
        if (femalePatternIndex < 0) {
            Metadata.RoleCreateConfig rcc = Metadata.Config.Item<Metadata.RoleCreateConfig>();
            for (int i = 0; i < rcc.patterns.Length; ++i) {
                if (rcc.patterns[i].gender == Metadata.Gender.Female) {
                    femalePatternIndex = i;
                    break;
                }
            }
        }
        return femalePatternIndex;
    }

    /// <summary>默认男性部件集合Index</summary>
    public static int GetMalePatternIndex() {
        // Same scan as GetFemalePatternIndex, for the first Male pattern.
        if (malePatternIndex < 0) {
            Metadata.RoleCreateConfig rcc = Metadata.Config.Item<Metadata.RoleCreateConfig>();
            for (int i = 0; i < rcc.patterns.Length; ++i) {
                if (rcc.patterns[i].gender == Metadata.Gender.Male) {
                    malePatternIndex = i;
                    break;
                }
            }
        }
        return malePatternIndex;
    }

    /// <summary>
    /// Refreshes babyChildConfig on every call. The Apply and Save methods depend on this side
    /// effect before they read the field.
    /// </summary>
    private static Metadata.BabyChildDefaultEquipConfig GetBabyChildConfig() {
        babyChildConfig = Metadata.Config.Item<Metadata.BabyChildDefaultEquipConfig>();
        return babyChildConfig;
    }
}
}
