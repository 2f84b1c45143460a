/*
 * Orbits the object about Target's z axis by AngleSpeed degrees every frame, not per second, in
 * edit mode too, and can keep it upright.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RotateAround : MonoBehaviour
{
    public Transform Target;
    public bool KeepUp;
    public float AngleSpeed = 10f;

    void Update()
    {
        transform.RotateAround(Target.transform.position, Vector3.forward, AngleSpeed);

        if (KeepUp)
        {
            transform.up = Vector3.up;
        }
    }
}
