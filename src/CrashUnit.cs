/*
 * Breaks an object into prepared pieces when a Bullet-tagged body hits it. Explosion hides the
 * "Full" child, gives every other child a Rigidbody pushed by an explosion force, detaches it to
 * the scene root, and then deactivates this object.
 */
using UnityEngine;
using EzySlice;

public class CrashUnit : MonoBehaviour
{
    public bool IgnoreBullet = false;

    public bool UseContractPos = false;

    public float m_ExplosionRadius = 2f;

    public float m_ExplosionForce = 10f;
    public void Explosion(Vector3? explotionPos = null)
    {
        if (!enabled) return;

        Transform Full = transform.Find("Full");
        if (Full != null)
        {
            Full.gameObject.SetActive(false);
        }

        // Runs backward because SetParent(null) removes each child from this transform, which
        // would shift the remaining indices in a forward loop.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            if (transform.GetChild(i) == Full) continue;
            Rigidbody temp = transform.GetChild(i).gameObject.AddComponent<Rigidbody>();

            // Without a position, the blast centres on this object.
            temp.AddExplosionForce(m_ExplosionForce, explotionPos == null ? transform.position : explotionPos.Value, m_ExplosionRadius);
            // Pieces go to layer 12 when IgnoreBullet is set, otherwise to the Default layer 0.
            temp.gameObject.layer = IgnoreBullet ? 12 : 0;
            temp.gameObject.SetActive(true);
            temp.transform.SetParent(null);
            
        }
        gameObject.SetActive(false);     
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.rigidbody == null || collision.rigidbody.gameObject.tag != "Bullet") return;
       
        // With UseContractPos the first contact point becomes the blast centre.
        Explosion(UseContractPos? collision.contacts[0].point : transform.position);
    }

}
