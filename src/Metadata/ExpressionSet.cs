/*
 * Declares two Config types that hold only fields. An ExpressionSet holds an array of
 * FaceExpression entries, and each entry holds an int array of face ids and a float array of time
 * intervals.
 */
using System;

namespace Metadata
{
    [Serializable]
    internal class FaceExpression : Config
    {
        public int[] face_ids;

        public float[] time_intervals;
    }

    [Serializable]
    internal class ExpressionSet : Config
    {
        public FaceExpression[] expression_set;
    }
}
