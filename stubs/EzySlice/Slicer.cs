// Stand-in for the EzySlice plug-in's Slicer: a plain test of whether the plane crosses the object, no mesh maths.
using UnityEngine;

namespace EzySlice
{
    public static class Slicer
    {
        /// <summary>
        /// The plane is in obj's local space. The object counts as its own and its children's
        /// positions plus their colliders' spheres; if all of that lies on one side, the plane
        /// misses and the answer is null.
        /// </summary>
        public static SlicedHull Slice(GameObject obj, Plane pl, TextureRegion crossRegion, Material crossMaterial)
        {
            Plane world = new Plane();
            world.Compute(obj.transform.TransformPoint(pl.position), obj.transform.rotation * pl.normal);

            float min = float.MaxValue;
            float max = float.MinValue;
            foreach (Transform t in obj.GetComponentsInChildren<Transform>())
            {
                float d = world.SideOf(t.position);
                min = Mathf.Min(min, d);
                max = Mathf.Max(max, d);
            }
            foreach (Collider c in obj.GetComponentsInChildren<Collider>())
            {
                Vector3 s = c.transform.lossyScale;
                float radius = c.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
                float d = world.SideOf(c.transform.TransformPoint(c.center));
                min = Mathf.Min(min, d - radius);
                max = Mathf.Max(max, d + radius);
            }

            if (min < 0f && max > 0f)
                return new SlicedHull();
            return null;
        }
    }
}
