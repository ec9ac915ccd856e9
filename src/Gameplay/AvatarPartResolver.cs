/*
 * Maps an avatar's gender, slot number and byte index to default equipment and texture ids. The
 * three config objects are loaded once in the static constructor and then only read.
 * GetEquipIdBySlot routes a slot to one per-part lookup, and each lookup indexes the male or
 * female array directly. GetTextureId uses the face config for slot 1 and gender-independent
 * texture arrays for other slots.
 */
using Metadata;


namespace Gameplay {
    internal static class AvatarPartResolver {
        private static DefaultEquipConfig defaultEquipConfig;
        private static DefaultTextureConfig defaultTextureConfig;
        private static DefaultFaceConfig defaultFaceConfig;

        /// <summary>
        /// A static constructor runs before any member is first used, so every lookup sees these
        /// cached configs.
        /// </summary>
        static AvatarPartResolver() {
            defaultEquipConfig = Config.Item<DefaultEquipConfig>();
            defaultTextureConfig = Config.Item<DefaultTextureConfig>();
            defaultFaceConfig = Config.Item<DefaultFaceConfig>();
        }

        /// <summary>
        /// Slots map as 1 face, 2 head, 3 upper, 4 lower, 5 foot, and any other slot returns -1.
        /// For example, a male avatar with slot 3 and index 0 yields ids_upper_boy[0].
        /// </summary>
        static public int GetEquipIdBySlot(Gender gender, int slot, byte index) {
            switch (slot) {
                case 2:
                    return GetHeadEquipId(gender, index);
                case 5:
                    return GetFootEquipId(gender, index);
                case 3:
                    return GetUpperEquipId(gender, index);
                case 4:
                    return GetLowerEquipId(gender, index);
                case 1:
                    return GetFaceEquipId(gender, index);
            }

            return -1;
        }

        /// <summary>
        /// Any gender other than Male falls through to the girl array. An index past the array's
        /// length throws instead of returning a sentinel.
        /// </summary>
        static public int GetUpperEquipId(Gender gender, byte index) {
            if (gender == Gender.Male) {
                return defaultEquipConfig.ids_upper_boy[index];
            }


            return defaultEquipConfig.ids_upper_girl[index];
        }

        static public int GetLowerEquipId(Gender gender, byte index) {
            if (gender == Gender.Male) {
                return defaultEquipConfig.ids_lower_boy[index];
            }


            return defaultEquipConfig.ids_lower_girl[index];
        }

        static public int GetFaceEquipId(Gender gender, byte index) {
            if (gender == Gender.Male) {
                return defaultEquipConfig.ids_face_boy[index];
            }


            return defaultEquipConfig.ids_face_girl[index];
        }

        static public int GetHeadEquipId(Gender gender, byte index) {
            if (gender == Gender.Male) {
                return defaultEquipConfig.ids_head_boy[index];
            }


            return defaultEquipConfig.ids_head_girl[index];
        }

        static public int GetFootEquipId(Gender gender, byte index) {
            if (gender == Gender.Male) {
                return defaultEquipConfig.ids_foot_boy[index];
            }


            return defaultEquipConfig.ids_foot_girl[index];
        }


        static public int GetEmptyTextureId() {
            return defaultTextureConfig.id_empty;
        }

        /// <summary>
        /// Parameter order differs from GetEquipIdBySlot. Here only Female selects the girl face
        /// array, which is the reverse default of the equip lookups. Slot 3 and any unrecognized
        /// slot both fall through to ids_upper rather than -1.
        /// </summary>
        static public int GetTextureId(byte index, int slot, Gender gender) {
            if (slot == 1) {
                if (gender == Gender.Female) {
                    return defaultFaceConfig.ids_face_girl[index];
                }
                else {
                    return defaultFaceConfig.ids_face_boy[index];
                }
            }
            else if (slot == 5) {
                return defaultTextureConfig.ids_foot[index];
            }
            else if (slot == 2) {
                return defaultTextureConfig.ids_head[index];
            }
            else if (slot == 4) {
                return defaultTextureConfig.ids_lower[index];
            }


            return defaultTextureConfig.ids_upper[index];
        }
    }
}
