// Stand-in for the EzySlice plug-in's Plane: a point and a normal, with a side test.
using UnityEngine;

namespace EzySlice
{
    public struct Plane
    {
        private Vector3 m_Position;
        private Vector3 m_Normal;

        public Vector3 position { get { return m_Position; } }
        public Vector3 normal { get { return m_Normal; } }

        public void Compute(Vector3 pos, Vector3 norm)
        {
            m_Position = pos;
            m_Normal = norm.normalized;
        }

        /// <summary>
        /// Signed distance of a point: above the plane (the normal's side) is positive.
        /// </summary>
        public float SideOf(Vector3 point)
        {
            return Vector3.Dot(m_Normal, point - m_Position);
        }
    }
}
