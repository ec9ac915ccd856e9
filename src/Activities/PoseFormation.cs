/*
 * Turns a formation kind, player count and slot into a world position. The static constructor
 * loads the team formation config once, keeping its line, lovers and team tables keyed by preset
 * along with the per-scene spawn points. GetFormationPosition picks a row from the count and the
 * current mode, takes the slot from that row, and adds the scene's spawn point.
 */
using System.Collections.Generic;
using UnityEngine;
using DanceGame;

namespace Activities
{
    /// <summary>
    /// 队形定义类
    /// </summary>
    static class PoseFormation
    {
        /// <summary>
        /// Each table holds rows of slot positions, and the row is chosen from the player count.
        /// </summary>
        private static Dictionary<CameraPresets,Metadata.VECTOR3[][]> attr;
        /// <summary>
        /// Indexed by scene id; when null, positions are relative to the origin.
        /// </summary>
        private static Metadata.VECTOR3[] spawnPoints = null;

        static PoseFormation()
        {
            attr = new Dictionary<CameraPresets, Metadata.VECTOR3[][]>();

            c_teamFormConfig = Metadata.Config.Item<Metadata.TeamFormConfig>();

            attr.Add(CameraPresets.a, c_teamFormConfig.lineForm);
            attr.Add(CameraPresets.b, c_teamFormConfig.loversForm);
            attr.Add(CameraPresets.c, c_teamFormConfig.teamForm);

            spawnPoints = c_teamFormConfig.spawnPoints;
        }

        public static UnityEngine.Vector3 GetFormationPosition(CameraPresets h, int i, int m , int n)
        {
            // i is the player count, from 1 to 6, and m is the 1-based slot within it; anything
            // outside these ranges gives the zero vector.
            if (i < 1 || i > 6 ||
                m < 1 || m > i)   //队形配置中队形数量最大为6
            {
                return UnityEngine.Vector3.zero;
            }


            // Only the three presets added in the static constructor are keys; any other preset
            // throws KeyNotFoundException.
            Metadata.VECTOR3[][] h_atr_i = attr[h];

            Metadata.VECTOR3 spawnPoint = new Metadata.VECTOR3(0f, 0f, 0f);
            if (spawnPoints != null)
                spawnPoint = spawnPoints[n];

            if (i < 1 ||
                m < 1)
            {
                return UnityEngine.Vector3.zero;
            }

            // The row depends on the mode GameModeRules currently reports, not on h: with i of 6
            // the row is 5 by default, 2 for lovers and 1 for team.
            int n2 = i - 1;

            GameModeRules gdata = GameModeRules.GetInstance();
            if (gdata.IsLovers())
            {
                n2 = (i - 1) / 2;
            }
            else if (gdata.IsTeam())
            {
                // With i of 1 or 2 in NonLovers the row is held at 0, the first valid index.
                n2 = Mathf.Max(0, (i - 1) / 2 - 1);
            }

            // Slot m is entry m-1 of the row, offset by the spawn point.
            return new UnityEngine.Vector3(h_atr_i[n2][m - 1].x + spawnPoint.x,
                h_atr_i[n2][m - 1].y + spawnPoint.y,
                h_atr_i[n2][m - 1].z + spawnPoint.z);
        }

        public static UnityEngine.Vector3 GetSpawnPosition(CameraPresets h, int i)
        {
            // Only the spawn point is returned, but h must still be one of the registered presets
            // because the table is looked up.
            Metadata.VECTOR3[][] h_atr_i = attr[h];

            Metadata.VECTOR3 spawnPoint = new Metadata.VECTOR3(0f, 0f, 0f);
            if (spawnPoints != null)
                spawnPoint = spawnPoints[i];

            return new UnityEngine.Vector3(spawnPoint.x,
                spawnPoint.y,
                spawnPoint.z);
        }

        /// <summary>
        /// Plain maps to a, lovers and question to b, team to c, and any other mode to a.
        /// </summary>
        public static CameraPresets GetFormationType(Metadata.GameMode h)                     //通过GameMode获取队型类型
        {
            CameraPresets result = CameraPresets.a;
            GameModeRules data = GameModeRules.GetInstance();
            if (data.IsPlain(h))
            {
                result = CameraPresets.a;
            }
            else if (data.IsLovers(h) ||
                        data.IsQuestion(h))
            {
                result = CameraPresets.b;
            }
            else if (data.IsTeam(h))
            {
                result = CameraPresets.c;
            }

            return result;
        }

        /// <summary>
        /// Static field initializers run before the static constructor body, so this null is
        /// replaced by the config loaded there.
        /// </summary>
        private static Metadata.TeamFormConfig c_teamFormConfig = null;
    }
}
