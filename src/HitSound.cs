using UnityEngine;

/// <summary>
/// 碰撞时播放音效
/// </summary>
public class HitSound : MonoBehaviour
{
    //音效key
    public SoundEffect SoundKey;

    public string HitTag = "Bullet";

    //是否播放一次
    public bool PlayOnce = true;

    private void OnCollisionEnter(Collision collision)
    {
        //若与子弹碰撞 播放指定音效
        if (!enabled || collision.rigidbody == null || collision.rigidbody.gameObject.tag != HitTag) return;

        // The enum name becomes the sound key, so renaming a member changes the sound played.
        Common.PlaySoundEffect("Common:"+ SoundKey.ToString());

        //若只播放一次 则关闭脚本
        if (PlayOnce)
        {
            // A disabled script still receives collision callbacks in Unity; the enabled check above
            // stops later sounds.
            enabled = false;
        }
    }

    //音效枚举系统
    public enum SoundEffect
    {
        wood,
        metal,
        glass,
        boom,
        fallen,
    }
}
