/*
 * Fires one bullet per Shoot call. It spawns GameSetting.ObjBullet at m_ShootPos facing the
 * target, shows its Trail child, and invokes OnShoot. It then spawns shell and muzzle-fire
 * particles and plays the gun sound. Reset assumes the model is the first child and the muzzle is
 * the model's first child.
 */
using UnityEngine;

public class GunUnit : MonoBehaviour
{
    public Transform m_Model;
    public Transform m_ShootPos;

    public System.Action OnShoot;
    public void Shoot(Vector3 target)
    {
        // Direction runs from the muzzle to the target; a target at the muzzle itself gives a zero
        // vector.
        Vector3 direction = (target - m_ShootPos.position).normalized;
        GameObject temp = GameObject.Instantiate(GameSetting.ObjBullet, m_ShootPos.position, Quaternion.identity);
        temp.transform.forward = direction;
        Transform trail = temp.transform.Find("Trail");
        if (trail != null)
        {
            trail.gameObject.SetActive(true);
        }

        if (OnShoot != null)
        {
            OnShoot();
        }

        // Shells appear at the gun's own position, while the muzzle fire below uses the shoot
        // point and its facing.
        ParticleSystem s = Object.Instantiate(Resources.Load<ParticleSystem>("Particles/shell"));
        s.transform.position = transform.position;

        s = Object.Instantiate(Resources.Load<ParticleSystem>("Particles/gunFire"));
        s.transform.position = m_ShootPos.position;
        s.transform.forward = m_ShootPos.forward;

        Common.PlaySoundEffect("Common:gun");
    }
    private void Reset()
    {
        // Needs at least one child that has its own child, or GetChild throws.
        m_Model = transform.GetChild(0);
        m_ShootPos = m_Model.GetChild(0);
    }
}
