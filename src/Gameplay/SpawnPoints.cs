/*
 * Supplies spawn positions for the current wait-room scene, reading them from the
 * WaitRoomSpawnPoints config each time a point is requested. The scene comes from the room state,
 * and the list is rebuilt from that scene's config entry. The first point's height is stored as
 * the base height that other code can read.
 */
namespace Gameplay
{
    using ListItems;
    using Metadata;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal static class SpawnPoints
    {
        private static float baseHeight;

        private static List<Vector3> points = new List<Vector3>();

        private static int pointCount = 0;

        public static Vector3 GetSpawnPoint(long id)
        {
            // Reloads on every call, so a scene change in the room state is picked up without any
            // reset.
            SpawnPoints.LoadSpawnPoints();
            // Spawn slots are picked by id modulo the point count. If the scene id was out of
            // range the count is 0 and the origin is returned. The int cast can also produce a
            // negative index.
            if (SpawnPoints.pointCount == 0)
            {
                return Vector3.zero;
            }
            // Example: with 4 points, id 10 picks index 2.
            return SpawnPoints.points[(int)id % SpawnPoints.pointCount];
        }

        private static void LoadSpawnPoints()
        {
            SpawnPoints.ClearSpawnPoints();
            WaitRoomSpawnPoints config = Config.Item<WaitRoomSpawnPoints>();
            RoomState roomState = RoomState.GetInstance();
            int sceneId = roomState.GetWaitRoomScene(roomState.GetLives()).id;
            if (sceneId >= 0 && sceneId < config.spawn_points.Length)
            {
                foreach (VECTOR3 point in config.spawn_points[sceneId])
                {
                    SpawnPoints.points.Add(new Vector3(point.x, point.y, point.z));
                }
            }
            else
            {
                App.Layout.DebugLog.LogError("sceneId = {0} is out of range! spawn_points.Length = {1}", new object[] { sceneId, config.spawn_points.Length });
            }
            SpawnPoints.pointCount = SpawnPoints.points.Count;
            // Base height is only updated when points were loaded; otherwise the previous value
            // stays.
            if (SpawnPoints.pointCount > 0)
            {
                SpawnPoints.SetBaseHeight(SpawnPoints.points[0].y);
            }
        }

        private static void ClearSpawnPoints()
        {
            SpawnPoints.points.Clear();
            SpawnPoints.pointCount = 0;
        }

        [CompilerGenerated]
        public static float BaseHeight()
        {
            return baseHeight;
        }

        [CompilerGenerated]
        public static void SetBaseHeight(float height)
        {
            baseHeight = height;
        }
    }
}
