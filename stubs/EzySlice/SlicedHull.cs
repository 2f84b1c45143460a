// Stand-in for the EzySlice plug-in's SlicedHull: one new object for each side of the cut, no mesh maths.
using UnityEngine;

namespace EzySlice
{
    public class SlicedHull
    {
        public GameObject CreateUpperHull(GameObject original, Material crossSectionMaterial)
        {
            return CreateHull(original, crossSectionMaterial, "_upper");
        }

        public GameObject CreateLowerHull(GameObject original, Material crossSectionMaterial)
        {
            return CreateHull(original, crossSectionMaterial, "_lower");
        }

        /// <summary>
        /// A new object at the original's pose carrying the cross-section material in a renderer.
        /// </summary>
        private static GameObject CreateHull(GameObject original, Material crossSectionMaterial, string suffix)
        {
            GameObject hull = new GameObject(original.name + suffix);
            hull.transform.position = original.transform.position;
            hull.transform.rotation = original.transform.rotation;
            hull.transform.localScale = original.transform.lossyScale;
            MeshRenderer renderer = hull.AddComponent<MeshRenderer>();
            renderer.material = crossSectionMaterial;
            return hull;
        }
    }
}
