/*
 * Extension methods that cut a GameObject with a plane, either returning the SlicedHull from
 * Slicer.Slice or creating the hull objects directly. Overloads without a TextureRegion pass the
 * full 0..1 region. Overloads that take a world-space point and direction convert both into the
 * object's local space before building the plane. Every path ends in Slicer.Slice.
 */
using UnityEngine;

namespace EzySlice
{
    public static class SlicerExtensions
    {
        public static SlicedHull Slice(this GameObject obj, Plane pl, Material crossSectionMaterial = null)
        {
            return Slice(obj, pl, new TextureRegion(0f, 0f, 1f, 1f), crossSectionMaterial);
        }

        public static SlicedHull Slice(this GameObject obj, Vector3 position, Vector3 direction, Material crossSectionMaterial = null)
        {
            return Slice(obj, position, direction, new TextureRegion(0f, 0f, 1f, 1f), crossSectionMaterial);
        }

        public static SlicedHull Slice(this GameObject obj, Vector3 position, Vector3 direction, TextureRegion textureRegion, Material crossSectionMaterial = null)
        {
            Plane slicePlane = new Plane();

            // The plane is computed from a local-space point and direction, so world values are
            // converted first. The Plane overloads pass their plane through unchanged, so their
            // callers must already supply it in local space.
            Vector3 localDir = obj.transform.InverseTransformDirection(direction);
            Vector3 localPos = obj.transform.InverseTransformPoint(position);
            slicePlane.Compute(localPos, localDir);

            return Slice(obj, slicePlane, textureRegion, crossSectionMaterial);
        }

        public static SlicedHull Slice(this GameObject obj, Plane pl, TextureRegion textureRegion, Material crossSectionMaterial = null)
        {
            return Slicer.Slice(obj, pl, textureRegion, crossSectionMaterial);
        }

        public static GameObject[] SliceInstantiate(this GameObject obj, Plane pl)
        {
            // This overload has no cross-section material and passes null.
            return SliceInstantiate(obj, pl, new TextureRegion(0f, 0f, 1f, 1f), null);
        }

        public static GameObject[] SliceInstantiate(this GameObject obj, Vector3 position, Vector3 direction)
        {
            return SliceInstantiate(obj, position, direction, null);
        }

        public static GameObject[] SliceInstantiate(this GameObject obj, Vector3 position, Vector3 direction, Material crossSectionMat)
        {
            return SliceInstantiate(obj, position, direction, new TextureRegion(0f, 0f, 1f, 1f), crossSectionMat);
        }

        public static GameObject[] SliceInstantiate(this GameObject obj, Vector3 position, Vector3 direction, TextureRegion cuttingRegion, Material crossSectionMaterial = null)
        {
            Plane slicePlane = new Plane();

            Vector3 localDir = obj.transform.InverseTransformDirection(direction);
            Vector3 localPos = obj.transform.InverseTransformPoint(position);
            slicePlane.Compute(localPos, localDir);

            return SliceInstantiate(obj, slicePlane, cuttingRegion, crossSectionMaterial);
        }

        public static GameObject[] SliceInstantiate(this GameObject obj, Plane pl, TextureRegion cuttingRegion, Material crossSectionMaterial = null)
        {
            SlicedHull hull = Slicer.Slice(obj, pl, cuttingRegion, crossSectionMaterial);

            // When Slicer.Slice returns null, no hull objects are created and the caller gets
            // null.
            if (hull == null)
            {
                return null;
            }

            GameObject upperHull = hull.CreateUpperHull(obj, crossSectionMaterial);
            GameObject lowerHull = hull.CreateLowerHull(obj, crossSectionMaterial);

            // The result length depends on which halves exist: both give [upper, lower], one gives
            // a single-element array, and none gives null, so callers must check for both null and
            // length.
            if (upperHull != null && lowerHull != null)
            {
                return new GameObject[2] { upperHull, lowerHull };
            }
            else if (upperHull != null)
            {
                return new GameObject[1] { upperHull };
            }
            else if (lowerHull != null)
            {
                return new GameObject[1] { lowerHull };
            }

            return null;
        }
    }
}
