/*
 * An enemy character that carries the gun from its GunConfig and fires when told to. Start spawns
 * the gun at m_GunDummy and hooks a delayed, random death sound into OnDeadSound, which
 * EnableRagdoll invokes.
 */
using UnityEngine;

public class EnemyUnit : CharacterUnit
{
    public GunConfig m_GunConfig;

    private GunUnit m_Gun;

    private void Start()
    {
        m_Gun = Instantiate(m_GunConfig.Prefab, m_GunDummy);
        // The local pose is reset so the gun sits exactly on the dummy point.
        m_Gun.transform.SetParent(m_GunDummy);
        m_Gun.transform.localPosition = Vector3.zero;
        m_Gun.transform.localRotation = Quaternion.identity;

        //设置死亡音效
        OnDeadSound += PlayDeadSound;
    }

    //射击
    public void Shoot(Vector3 targetPos)
    {
        m_Gun.Shoot(targetPos);

        //播放动画
        m_Aniamtor.SetTrigger("Shoot");

        Common.PlaySoundEffect("Common:enemy_gun");
    }

    //随机延迟播放死亡音效
    private void PlayDeadSound()
    {
        // The delay is drawn from 0 to 0.5 seconds; Invoke finds the method by its name string.
        Invoke("_PlayDeadSound", Random.Range(0, 0.5f));
    }

    private void _PlayDeadSound()
    {
        // Integer Random.Range excludes its upper bound, so this picks 1, 2 or 3.
        int randomNum = Random.Range(1, 4);
        Common.PlaySoundEffect("Common:enemy" + randomNum);
    }

}
