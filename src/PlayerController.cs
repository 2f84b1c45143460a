/*
 * Drives the player's jump-and-shoot sequence. Awake registers the instance, hooks death feedback
 * into the CharacterUnit, and equips the default gun. JumpStart triggers a jump animation whose
 * clip event starts bullet time. BulletTimeEnd triggers JumpOver, whose events play a fall sound
 * and turn the player toward the level's EndPoint. Shoot fires the gun and asks the level's
 * CrosshairController to mark the aim point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
   
    /// <summary>
    /// Set in Awake so other scripts can use it from Start on; the last player to wake wins.
    /// </summary>
    public static PlayerController Instance { get; private set; }

    public float MoveSpeed = 3;

    [SerializeField]
    private Transform m_HurtTrans;
   
    private Animator m_Animator;
    private CharacterUnit m_Character;
    private GunUnit m_Gun;

    public Vector3 HurtPosition
    {
        get
        {
            return m_HurtTrans.position;
        }
    }

    public Vector3 ShootPosition
    {
        // Needs a gun, which Awake always equips via InitGun.
        get { return m_Gun.m_ShootPos.position; }
    }


    private void Awake()
    {
        Instance = this;

        m_Animator = GetComponent<Animator>();
        m_Character = GetComponent<CharacterUnit>();
        m_Character.OnDeadSound += OnDeadSound;
        
        InitGun();
    }

    public void ResetState()
    {
        m_Animator.Play("idle");

        // Also cancels a RotateTo still in progress.
        StopAllCoroutines();
    }

    public void InitGun(GunUnit gun = null)
    {
        //先删除旧的武器
        if (m_Gun != null)
        {
            // Destroy takes effect at the end of the frame, so the old gun stays for the rest of
            // this frame.
            Destroy(m_Gun.gameObject);
        }

        //尝试使用默认玩家武器
        if (gun == null)
        {
            // With no gun given, the default gun is created directly under the gun dummy.
            gun = Object.Instantiate(GunSetting.Instance.DefaultGun.Prefab, m_Character.m_GunDummy);
        }

        gun.transform.SetParent(m_Character.m_GunDummy);
        gun.transform.localPosition = Vector3.zero;
        gun.transform.localRotation = Quaternion.identity;
        m_Gun = gun;

        // Plain assignment replaces any earlier handler, so GameManager.PlayerShoot is the only
        // callback on each shot.
        m_Gun.OnShoot = GameManager.Instance.PlayerShoot;
    }

    //射击
    public void Shoot(Vector3 targetPos)
    {
        m_Gun.Shoot(targetPos);
        //生成交点示意点
        GameManager.Instance.GetLevelObjController<CrosshairController>().CreatShootSprite(targetPos, m_Gun.m_ShootPos.position);
        TUtility.Vibrate(3);
    }

    //子弹时间开始后播放的跳跃动画
    public void JumpStart()
    {
        // Integer range with an exclusive upper bound gives 1 or 2, selecting JumpStart1 or
        // JumpStart2.
        int randomNum = Random.Range(1, 3);
        m_Animator.SetTrigger("JumpStart" + randomNum);

        Common.PlaySoundEffect("Common:jump");
    }

    //动画中播放子弹时间开始
    private void ClipEvent_BulletTimeStart()
    {
        // Called by an animation event, which Unity finds by method name.
        GameManager.Instance.BulletTimeStart();
    }

    //子弹时间结束后播放的动画 动画中执行下一个关卡点的朝向
    public void BulletTimeEnd()
    {
        m_Animator.SetTrigger("JumpOver");
    }

    private void ClipEvent_JumpOverStart()
    {
        Common.PlaySoundEffect("Common:fall");
    }

    private void ClipEvent_JumpOverCover()
    {
        Transform endPoint = GameManager.Instance.GetLevelObjTransform("EndPoint");
        StartCoroutine(RotateTo(endPoint.rotation));
    }

    //角色朝着下一个关卡点旋转
    IEnumerator RotateTo(Quaternion target)
    {
        yield return new WaitUntil(()=> 
        {
            // Each frame covers Time.deltaTime * 10 of the remaining turn, about a sixth at 60
            // fps, and it stops once under one degree remains.
            transform.rotation = Quaternion.Lerp(transform.rotation, target, Time.deltaTime * 10);
            return Mathf.Abs(Quaternion.Angle(transform.rotation, target)) < 1f;
        });
    }

    //在子物体中找一个含有特定名字的虚拟点
    private Transform FindDummy(Transform t, string name)
    {
        // The same depth-first search as CharacterUnit.FindDummy, but matching any given name.
        Transform child;
        for (int i = 0; i < t.childCount; i++)
        {
            child = t.GetChild(i);
            if (child.name.Contains(name))
            {
                return child;
            }
            if (child.childCount > 0)
            {
                Transform target = FindDummy(child, name);
                if (target != null)
                {
                    return target;
                }
            }
        }
        return null;
    }

    //玩家角色死亡后的处理
    private void OnDeadSound()
    {
        Common.PlaySoundEffect("Common:MC");
        TUtility.Vibrate(3);
    }

    private void Reset()
    {
        // Runs in the editor when the component is added or reset, so m_HurtTrans is taken from
        // the first child named with "Neck".
        m_HurtTrans = FindDummy(transform, "Neck");
    }

}
