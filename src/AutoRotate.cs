/*
 * Spins the object each frame, in edit mode too, by speed degrees per second.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoRotate : MonoBehaviour
{
    public Vector3 speed;


    void Update()
    {
        transform.Rotate(speed * Time.deltaTime);
    }
}
