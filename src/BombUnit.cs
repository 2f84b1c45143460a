/*
 * Makes a bomb go off once, when hit by a bullet or dead object or when chained by another blast:
 * it pushes characters in range, triggers bomb, electric and crash units within the radius, and
 * turns its children into loose debris.
 */
using UnityEngine;

public class BombUnit : MonoBehaviour
{
    public float m_ExplosionRadius = 2f;
    public float m_ExplosionForce = 10f;

    public void Explosion(float delay)
    {
        if(delay > 0)
        {
            // Invoke finds "_Explosion" by name, so renaming that method silently breaks delayed
            // blasts.
            Invoke("_Explosion", delay);
        }
        else
        {
            _Explosion();
        }
    }

    void _Explosion()
    {
        // Clearing enabled and leaving layer 10 marks the bomb spent, so two bombs in each other's
        // range trigger each other only once.
        if (!enabled)
            return;

        enabled = false;
        gameObject.layer = 0;

        GetComponent<Rigidbody>().isKinematic = true;

        // << binds tighter than |, so the mask is the Character layer plus layer 10.
        Collider[] cols = Physics.OverlapSphere(transform.position, m_ExplosionRadius, 1 << LayerMask.NameToLayer("Character") | 1 << 10);
        foreach (var col in cols)
        {
            if (col.attachedRigidbody == null)
                continue;

            // Only the first of BombUnit, ElectricUnit or CrashUnit found is triggered; bombs get
            // a 0.15 s delay, so chained bombs go off one after another.
            if (col.attachedRigidbody.gameObject.layer == 10)
            {
                BombUnit bomb = col.attachedRigidbody.gameObject.GetComponent<BombUnit>();
                if (bomb != null)
                {
                    bomb.Explosion(0.15f);
                    continue;
                }
                ElectricUnit electric = col.attachedRigidbody.gameObject.GetComponent<ElectricUnit>();
                if (electric != null)
                {
                    electric.Explosion();
                    continue;
                }
                CrashUnit crash = col.attachedRigidbody.gameObject.GetComponent<CrashUnit>();
                if(crash != null)
                {
                    crash.Explosion();
                    continue;
                }
            }
            else
            {
                Rigidbody rig = col.attachedRigidbody;
                CharacterUnit character = rig.GetComponent<CharacterUnit>();
                if(character != null)
                {
                    character.AddExplosionForce(m_ExplosionForce, transform.position, m_ExplosionRadius);
                }
            }
        }

        // Each direct child gets a new Rigidbody, is thrown out from the bomb centre with the same
        // force and radius, and moves to layer 0.
        for (int i = 0; i < transform.childCount; i++)
        {
            var childRig = transform.GetChild(i).gameObject.AddComponent<Rigidbody>();
            childRig.AddExplosionForce(m_ExplosionForce, transform.position, m_ExplosionRadius);
            childRig.gameObject.layer = 0;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Reacts only to a body tagged Bullet or one on the DeadObject layer, and only until the bomb
        // has gone off (a disabled script still receives collisions). && binds before ||, and a null
        // rigidbody returns first.
        if (!enabled || collision.rigidbody == null || collision.rigidbody.gameObject.tag != "Bullet" && collision.rigidbody.gameObject.layer != LayerMask.NameToLayer("DeadObject"))
            return;

        _Explosion();

        // The effect and vibration come only from collision blasts, not from chained ones.
        var particle = Instantiate(Resources.Load<ParticleSystem>("Particles/boom"));
        particle.transform.position = transform.position;
        Destroy(particle.gameObject, particle.main.duration);

        TUtility.Vibrate(3);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, m_ExplosionRadius);
    }
}
