/*
 * Cuts a rope segment when a Bullet-tagged body hits it. EzySlice slices the mesh through the
 * contact point across transform.up. The upper piece stays under the same parent, the lower goes
 * under the parent's "Mass" child, and the original is deactivated. BreakJoint separately releases
 * the joint and kicks the connected body downward.
 */
using UnityEngine;
using EzySlice;

public class RopeUnit : MonoBehaviour
{
    private Joint m_Joint;

    private void Start()
    {
        m_Joint = GetComponent<Joint>();
    }

    //断开自身的连接
    public void BreakJoint()
    {
        // A break force and torque of zero break the joint under any load at the next physics
        // step.
        m_Joint.breakForce = 0;
        m_Joint.breakTorque = 0;

        // VelocityChange adds 3 units per second along the rope's down direction regardless of
        // mass; connectedBody must be set.
        m_Joint.connectedBody.AddForceAtPosition(3 * -transform.up, transform.position, ForceMode.VelocityChange);
        m_Joint.connectedBody = null;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.rigidbody == null || collision.rigidbody.gameObject.tag != "Bullet") return;
            // A fresh material copy is made for the cut surface on every hit.
            SlicedHull hull = SlicerExtensions.Slice(gameObject, collision.contacts[0].point, transform.up, new Material(GameSetting.SliceMaterial));

            if (hull != null)
            {
                // Each hull is created in its own try, so one failure is logged without stopping
                // the other piece or the deactivation.
                try
                {
                    GameObject upperHull = hull.CreateUpperHull(gameObject, new Material(GameSetting.SliceMaterial));
                    upperHull.transform.SetParent(transform.parent);
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e, this);
                }

                try
                {
                    GameObject lowerHull = hull.CreateLowerHull(gameObject, new Material(GameSetting.SliceMaterial));
                    // If there is no "Mass" child, Find returns null and the lower piece moves to
                    // the scene root.
                    lowerHull.transform.SetParent(transform.parent.Find("Mass"));
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e, this);
                }
                // Deactivated only when the slice produced a hull; otherwise the rope stays whole.
                gameObject.SetActive(false);
            }

        
    }
}
