// Stand-in for the BezierSolution plug-in's BezierWalkerWithSpeed: moves its object along a spline at a speed.
using UnityEngine;
using UnityEngine.Events;

namespace BezierSolution
{
    public class BezierWalkerWithSpeed : MonoBehaviour
    {
        public BezierSpline spline;
        // Units a second along the curve.
        public float speed = 5f;
        // Fires once on reaching the end; setting NormalizedT back below 1 arms it again.
        public UnityEvent onPathCompleted = new UnityEvent();

        private float m_NormalizedT;
        private bool m_Completed;

        public float NormalizedT
        {
            get { return m_NormalizedT; }
            set
            {
                m_NormalizedT = Mathf.Clamp01(value);
                if (m_NormalizedT < 1f)
                    m_Completed = false;
            }
        }

        private void Update()
        {
            if (spline == null || m_Completed)
                return;

            // Approximate arc length: t moves by the distance over the curve's local rate of travel,
            // in a few small steps.
            const int steps = 4;
            float distance = speed * Time.deltaTime / steps;
            for (int i = 0; i < steps && m_NormalizedT < 1f; i++)
            {
                float rate = Rate(m_NormalizedT);
                m_NormalizedT = rate > 1e-4f ? Mathf.Clamp01(m_NormalizedT + distance / rate) : 1f;
            }

            transform.position = spline.GetPoint(m_NormalizedT);

            if (m_NormalizedT >= 1f)
            {
                m_Completed = true;
                onPathCompleted.Invoke();
            }
        }

        // Units travelled per unit of t around t.
        private float Rate(float t)
        {
            const float h = 0.001f;
            float a = Mathf.Min(t, 1f - h);
            return Vector3.Distance(spline.GetPoint(a + h), spline.GetPoint(a)) / h;
        }
    }
}
