/*
 * Converts an axis-aligned Bounds from one space to another. It pushes the box's eight corners
 * through a Transform or a Matrix4x4 and fits a new axis-aligned box around the results. All three
 * methods share the same corner walk and min/max tracking. They differ only in how each point is
 * mapped: TransformPoint, MultiplyPoint or InverseTransformPoint. Under rotation the result
 * encloses the rotated corners, so it is usually larger than the source box.
 */
using UnityEngine;

namespace DanceGame
{
    public static class BoundsUtility2
    {
        /// <summary>
        /// Maps local to world with the transform's TransformPoint. For a unit cube at the origin
        /// rotated 45 degrees about y, the x and z extents grow from 0.5 to about 0.707.
        /// </summary>
        public static Bounds TransformBounds(Transform _transform, Bounds _localBounds)
        {
            // min starts very high and max very low, so the first transformed corner replaces
            // both.
            Vector3 min = new Vector3(999999,999999,999999);
            Vector3 max = new Vector3(-999999,-999999,-999999);

            // Each loop variable takes only -1 and 1. The three nested loops therefore visit the
            // eight corners as center plus or minus extents on each axis.
            for (int x = -1; x < 2; x += 2)
            {
                for (int y = -1; y < 2; y += 2)
                {
                    for (int z = -1; z < 2; z += 2)
                    {
                        Vector3 p = new Vector3(
                            _localBounds.center.x + x * _localBounds.extents.x,
                            _localBounds.center.y + y * _localBounds.extents.y,
                            _localBounds.center.z + z * _localBounds.extents.z
                        );
                        p = _transform.TransformPoint(p);

                        // Vector3 indices 0, 1 and 2 address x, y and z, so this updates the
                        // running minimum and maximum on each axis.
                        for (int i = 0; i < 3; ++i)
                        {
                            if (min[i] > p[i])
                                min[i] = p[i];
                            if (max[i] < p[i])
                                max[i] = p[i];
                        }
                    }//z
                }//y
            }//x
            // A zero-size box at min, grown to enclose max, spans exactly from min to max.
            Bounds result = new Bounds(min, Vector3.zero);
            result.Encapsulate(max);
            return result;
        }

        /// <summary>
        /// Same corner walk, but with MultiplyPoint, which applies the full matrix including the
        /// projective divide.
        /// </summary>
        public static Bounds MatrixBounds(Matrix4x4 _transform, Bounds _localBounds)
        {
            Vector3 min = new Vector3(999999, 999999, 999999);
            Vector3 max = new Vector3(-999999, -999999, -999999);

            for (int x = -1; x < 2; x += 2)
            {
                for (int y = -1; y < 2; y += 2)
                {
                    for (int z = -1; z < 2; z += 2)
                    {
                        Vector3 p = new Vector3(
                            _localBounds.center.x + x * _localBounds.extents.x,
                            _localBounds.center.y + y * _localBounds.extents.y,
                            _localBounds.center.z + z * _localBounds.extents.z
                        );
                        p = _transform.MultiplyPoint(p);

                        for (int i = 0; i < 3; ++i)
                        {
                            if (min[i] > p[i])
                                min[i] = p[i];
                            if (max[i] < p[i])
                                max[i] = p[i];
                        }
                    }//z
                }//y
            }//x
            Bounds result = new Bounds( min, Vector3.zero );
            result.Encapsulate(max);
            return result;
        }

        /// <summary>
        /// Same walk using InverseTransformPoint, so bounds given in world space come back in the
        /// transform's local space.
        /// </summary>
        public static Bounds InverseTransformBounds(Transform _transform, Bounds _localBounds)
        {
            Vector3 min = new Vector3(999999, 999999, 999999);
            Vector3 max = new Vector3(-999999, -999999, -999999);

            for (int x = -1; x < 2; x += 2)
            {
                for (int y = -1; y < 2; y += 2)
                {
                    for (int z = -1; z < 2; z += 2)
                    {
                        Vector3 p = new Vector3(
                            _localBounds.center.x + x * _localBounds.extents.x,
                            _localBounds.center.y + y * _localBounds.extents.y,
                            _localBounds.center.z + z * _localBounds.extents.z
                        );
                        p = _transform.InverseTransformPoint(p);

                        for (int i = 0; i < 3; ++i)
                        {
                            if (min[i] > p[i])
                                min[i] = p[i];
                            if (max[i] < p[i])
                                max[i] = p[i];
                        }
                    }//z
                }//y
            }//x
            Bounds result = new Bounds(min, Vector3.zero);
            result.Encapsulate(max);
            return result;
        }
    }
}
