/*
 * Advances a particle system by hand so that it slows during bullet time, and destroys its
 * GameObject once the scaled elapsed time reaches the system's duration.
 */
using UnityEngine;

/// <summary>
/// 自定义时间流速粒子特效 解决按子弹时间流速后粒子暂停的问题
/// </summary>
public class ParticleTimeScale : MonoBehaviour
{
    ParticleSystem p;

    private void Start()
    {
        p = GetComponent<ParticleSystem>();
        var main = p.main;
        main.playOnAwake = false;
    }
    float deltaTime;
    private void Update()
    {
        if (p.time < 1f)
        {
            // Advances by the scaled frame time without restarting, and only while the system's
            // time is under one second.
            p.Simulate(Time.deltaTime * (GameManager.Instance.IsBulletTime ? GameSetting.BulletTimeScale : 1), true, false);
        }

        // A separate scaled clock: with a duration of 2 and a scale of 0.1, destruction comes
        // after about 20 real seconds.
        deltaTime += Time.deltaTime * (GameManager.Instance.IsBulletTime ? GameSetting.BulletTimeScale : 1);

        if (deltaTime >= p.main.duration)
        {
            Destroy(gameObject);
        }

    }
}
