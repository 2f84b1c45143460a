// Stand-in for the BezierSolution plug-in's BezierSpline: a smooth curve through its points (own plain maths).
using System;
using UnityEngine;

namespace BezierSolution
{
    /// <summary>
    /// Points are local to this object, e.g. in a scene:
    /// "points": [{"position": [0, 1, 0], "rotation": [10, 0, 0]}, ...] (rotation as euler angles).
    /// </summary>
    public class BezierSpline : MonoBehaviour
    {
        [Serializable]
        private class Point
        {
            public Vector3 position;
            public Vector3 rotation;
        }

        [SerializeField] private Point[] points = new Point[0];

        /// <summary>
        /// World position at t in 0..1. Each stretch between two neighbouring points takes an equal
        /// share of t and is a cubic Bezier whose handles follow the neighbours, so the curve passes
        /// through every point smoothly.
        /// </summary>
        public Vector3 GetPoint(float t)
        {
            if (points.Length == 0)
                return transform.position;
            if (points.Length == 1)
                return transform.TransformPoint(points[0].position);

            float f = Mathf.Clamp01(t) * (points.Length - 1);
            int i = Mathf.Min((int)f, points.Length - 2);
            float u = f - i;
            float v = 1f - u;

            Vector3 p0 = points[Mathf.Max(i - 1, 0)].position;
            Vector3 p1 = points[i].position;
            Vector3 p2 = points[i + 1].position;
            Vector3 p3 = points[Mathf.Min(i + 2, points.Length - 1)].position;
            Vector3 c1 = p1 + (p2 - p0) / 6f;
            Vector3 c2 = p2 - (p3 - p1) / 6f;

            Vector3 local = v * v * v * p1 + 3f * v * v * u * c1 + 3f * v * u * u * c2 + u * u * u * p2;
            return transform.TransformPoint(local);
        }

        /// <summary>
        /// The world rotation stored with point i.
        /// </summary>
        public Quaternion GetExtraData(int i)
        {
            return transform.rotation * Quaternion.Euler(points[i].rotation);
        }
    }
}
