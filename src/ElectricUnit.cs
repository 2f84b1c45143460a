/*
 * Shocks nearby characters when a Bullet-tagged body hits this object. Explosion runs once: it
 * disables the script, freezes its own body, and pushes every CharacterUnit on the Character layer
 * within the radius, which ragdolls them. The collision handler then spawns an electric particle
 * effect, destroys it after its duration, and vibrates.
 */
using UnityEngine;

public class ElectricUnit : MonoBehaviour
{
    public float m_ExplosionRadius = 2f;
    public float m_ExplosionForce = 500f;

    public void Explosion()
    {
        // The enabled flag makes the blast one-shot, but the particle and vibration in
        // OnCollisionEnter still run on every bullet hit.
        if (!enabled) return;
        enabled = false;
        // Moving to layer 0 takes it out of the bombs' overlap mask, so later blasts no longer
        // pick it up.
        gameObject.layer = 0;
        GetComponent<Rigidbody>().isKinematic = true;
        Collider[] intersect = Physics.OverlapSphere(transform.position, m_ExplosionRadius, 1 << LayerMask.NameToLayer("Character"));
        foreach (var item in intersect)
        {
            Rigidbody rigidbody = item.attachedRigidbody;
            // Only a collider whose Rigidbody shares a GameObject with a CharacterUnit counts, and
            // a character with several such colliders in range is pushed once per collider.
            CharacterUnit character = rigidbody.GetComponent<CharacterUnit>();
            if (character != null)
            {
                character.AddExplosionForce(m_ExplosionForce, transform.position, m_ExplosionRadius);
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.rigidbody == null || collision.rigidbody.gameObject.tag != "Bullet") return;
        Explosion();
        ParticleSystem temp = Object.Instantiate(Resources.Load<ParticleSystem>("Particles/electric"));
        temp.transform.position = transform.position;
        // The particle object is destroyed after the system's main duration.
        Destroy(temp.gameObject, temp.main.duration);
        TUtility.Vibrate(3);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Shows the blast radius in the scene view.
        Gizmos.DrawWireSphere(transform.position, m_ExplosionRadius);
    }
}
