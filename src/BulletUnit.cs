/*
 * Moves a bullet straight along its facing at a speed set every frame and slowed during bullet
 * time, and removes it on first contact or after 10 seconds.
 */
using UnityEngine;

public class BulletUnit : MonoBehaviour
{
    private Rigidbody m_Rig;

    // Start is called before the first frame update
    void Start()
    {
        m_Rig = GetComponent<Rigidbody>();

        Destroy(gameObject, 10);
    }

    // Update is called once per frame
    void Update()
    {
        // Velocity is overwritten every frame, so the path stays along transform.forward; bullet
        // time multiplies the speed by GameSetting.BulletTimeScale.
        m_Rig.velocity = transform.forward * GameSetting.BulletSpeed * (GameManager.Instance.IsBulletTime ? GameSetting.BulletTimeScale : 1);
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Character hits spawn the blood effect and anything else the bulletHit effect.
        if (collision.rigidbody != null && collision.rigidbody.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            var particle = Instantiate(Resources.Load<ParticleSystem>("Particles/blood"));
            particle.transform.position = transform.position;
            Destroy(particle.gameObject, particle.main.duration);
        }
        else
        {
            var particle = Instantiate(Resources.Load<ParticleSystem>("Particles/bulletHit"));
            particle.transform.position = transform.position;
            Destroy(particle.gameObject, particle.main.duration);
        }
        Destroy(gameObject);
    }
}
