/*
 * Evaluates a Bézier curve of any degree from its control point array and turns it into a
 * polyline. Tessellate splits the parameter range adaptively, sampling Evaluate at midpoints until
 * each segment is nearly straight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace App.Layout
{
    public class BezierCurve
    {
        private Vector3[] _points = new Vector3[1];
        public BezierCurve()
        {
        }

        public Vector3[] ControlPoints
        {
            get { return this._points; }
            set { this._points = value == null ? new Vector3[1] : value; }
        }

        /// <summary>
        /// Sums the Bernstein form. power walks from (1-u)^(n-1) by factors of u/(1-u), while n
        /// steps through the binomial coefficients. For three points at u = 0.5, power stays 0.25
        /// and n goes 1, 2, 1, giving 0.25·P0 + 0.5·P1 + 0.25·P2. Returning the endpoints directly
        /// keeps u = 1 from dividing by zero in scale.
        /// </summary>
        public Vector3 Evaluate(float u)
        {
            if (u <= 0.0f)
            {
                return _points[0];
            }
            else if (u >= 1.0f)
            {
                return _points[_points.Length - 1];
            }
            else
            {
                float u2 = 1.0f - u;
                int count = _points.Length;
                float power = Mathf.Pow(u2, count - 1);
                float scale = u / u2;
                int n = 1;
                Vector3 result = Vector3.zero;

                for (int degreePlus1 = 0; degreePlus1 < count; degreePlus1++)
                {
                    result += (power * n * _points[degreePlus1]);
                    power *= scale;
                    int degreePlus2 = degreePlus1 + 1;
                    n = n * (count - degreePlus2) / degreePlus2;
                }

                return result;
            }
        }

        private struct SubdivisionNode
        {
            public float Parameter;
            public Vector3 Point;
        }
        /// <summary>
        /// Keeps a start node p and a stack of pending end nodes, beginning with the whole range.
        /// When the cosine of the angle at a segment's midpoint is below smoothness, the start is
        /// emitted and the end becomes the new start. Otherwise the midpoint is pushed as a nearer
        /// end, so the left half is refined first.
        /// </summary>
        public Vector3[] Tessellate(float smoothness)
        {
            //默认是一个点，不做处理
            if (this.ControlPoints.Length <= 1)
            {
                return this.ControlPoints;
            }
            // Values nearer -1 need a straighter angle and give more points; -0.9 accepts a bend
            // of up to about 26 degrees.
            smoothness = Mathf.Clamp(smoothness, -0.999f, -0.1f);

            var resultPoints = new List<Vector3>();
            var stack = new Stack<SubdivisionNode>();
            var p = new SubdivisionNode();
            p.Point = this.ControlPoints[0];
            p.Parameter = 0;
            var last = new SubdivisionNode();
            last.Point = this.ControlPoints[this.ControlPoints.Length - 1];
            last.Parameter = 1;
            stack.Push(last);

            var noV3 = Vector3.zero;
            while (stack.Count > 0)
            {
                var end = stack.Peek();
                var u = (p.Parameter + end.Parameter) * 0.5f;
                var p1 = Evaluate(u);
                var lineStart = p.Point - p1;
                var lineEnd = end.Point - p1;
                // Unity's Vector3 equality is approximate, so a midpoint sitting on an end counts
                // here; the range then advances without emitting its start.
                if (lineStart == noV3 || lineEnd == noV3)
                {
                    p = stack.Pop();
                }
                else
                {
                    lineStart.Normalize();
                    lineEnd.Normalize();
                    var cosV = Vector3.Dot(lineStart, lineEnd);
                    var stop = cosV < smoothness;
                    if (stop)
                    {
                        resultPoints.Add(p.Point);
                        p = stack.Pop();
                    }
                    else
                    {
                        var newPoint = new SubdivisionNode();
                        newPoint.Point = p1;
                        newPoint.Parameter = u;
                        stack.Push(newPoint);
                    }
                }
            }
            // p now holds the final node at parameter 1, which the loop never emits.
            resultPoints.Add(p.Point);

            var result = resultPoints.ToArray();
            return result;

        }
    }

}
