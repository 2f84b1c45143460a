/*
 * Switches a character between animated and ragdoll physics. Awake caches the root Rigidbody and
 * Animator, then collects every child Rigidbody with its Collider and holds them kinematic and as
 * triggers. EnableRagdoll turns those bones into simulated solid bodies, disables the root
 * collider, the animator and this script, and invokes OnDeadSound. A collision with a body on the
 * DeadObject or Bullet layer, or a call to AddExplosionForce, starts that switch. Until then,
 * Update keeps the animator speed in step with bullet time.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

public class CharacterUnit : MonoBehaviour
{
    public Transform m_GunDummy;

    public bool IsDead { get; private set; }

    protected Rigidbody m_Rigidbody;
    protected Animator m_Aniamtor;

    public System.Action OnDeadSound;

    /// <summary>
    /// Both ragdoll lists are filled in the same loop, so index i in one matches index i in the
    /// other, and EnableRagdoll relies on that pairing.
    /// </summary>
    private List<Rigidbody> ragdollRigidbodys = new List<Rigidbody>();
    private List<Collider> ragdollColliders = new List<Collider>();
    private void Awake()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Aniamtor = GetComponent<Animator>();
        IsDead = false;
        InitRagdoll();
    }

    private void Update()
    {
        // During bullet time the animator runs at GameSetting.BulletTimeScale, otherwise at normal
        // speed; this stops once EnableRagdoll sets enabled to false.
        m_Aniamtor.speed = GameManager.Instance.IsBulletTime ? GameSetting.BulletTimeScale : 1;
    }



    public void AddExplosionForce(float force, Vector3 pos, float radius)
    {
        // The ragdoll is enabled first because Unity ignores forces added to kinematic bodies.
        EnableRagdoll();
        ragdollRigidbodys.ForEach(x => x.AddExplosionForce(force, pos, radius));
    }

    //在子物体中找一个含有特定名字的虚拟点
    private Transform FindDummy(Transform t)
    {
        // Pre-order depth-first search: a child's name is tested before its descendants, and a
        // child's whole subtree is searched before its next sibling; returns null when nothing
        // matches.
        Transform child;
        for (int i = 0; i < t.childCount; i++)
        {
            child = t.GetChild(i);
            if (child.name.Contains("Dummy"))
            {
                return child;
            }
            if (child.childCount > 0)
            {
                Transform target = FindDummy(child);
                if (target != null)
                {
                    return target;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 初始化布偶将刚体铰链和碰撞器加入列表 并设置为触发器 防止准备阶段检测到重力加速掉下
    /// </summary>
    private void InitRagdoll()
    {
        // GetComponentsInChildren also returns the Rigidbody on this GameObject itself, which is
        // why the root body is skipped below.
        Rigidbody[] jionts = GetComponentsInChildren<Rigidbody>();

        for (int i = 0; i < jionts.Length; i++)
        {
            //若为自身刚体则跳过
            if (jionts[i] == m_Rigidbody)
            {
                continue;
            }

            //将铰链加入列表
            ragdollRigidbodys.Add(jionts[i]);
            //开启运动学
            jionts[i].isKinematic = true;
            //将铰链碰撞器设为触发器并加入列表
            Collider coll = jionts[i].gameObject.GetComponent<Collider>();
            // Every ragdoll bone needs a Collider on the same GameObject, since coll is used
            // without a null check.
            coll.isTrigger = true;
            ragdollColliders.Add(coll);
        }
    }

    /// <summary>
    /// 启用布偶 关闭动画 开启布偶的重力 关闭布偶碰撞器的触发器 关闭布偶的运动学 
    /// </summary>
    public void EnableRagdoll()
    {
        IsDead = true;

        for (int i = 0; i < ragdollRigidbodys.Count; i++)
        {
            //关闭铰链运动学
            ragdollRigidbodys[i].isKinematic = false;
            //关闭铰链碰撞器触发器
            ragdollColliders[i].isTrigger = false;
        }
        // From here on only the bone colliders collide; the root collider is switched off if there
        // is one.
        Collider col = m_Rigidbody.gameObject.GetComponent<Collider>();
        if (col != null)
        {
            col.enabled = false;
        }
        
        //关闭模型下的刚体运动学
        m_Rigidbody.isKinematic = true;
        //关闭模型下的动画
        m_Aniamtor.enabled = false;
        //关闭角色移动脚本
        enabled = false;

        //播放
        if (OnDeadSound != null)
        {
            OnDeadSound();
        }
    }

    //次帧后关闭动画和移动脚本
    IEnumerator CloseAnimator()
    {
        // Waits until the end of the current frame, then does the same animator and script
        // shutdown that EnableRagdoll does immediately.
        yield return new WaitForEndOfFrame();
        m_Aniamtor.enabled = false;
        enabled = false;
    }

    private void Reset()
    {
        // Unity calls Reset when the component is added or reset in the editor, so m_GunDummy is
        // filled with the first child whose name contains "Dummy".
        m_GunDummy = FindDummy(transform);
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Ragdolls when already dead, or when the other collider's Rigidbody sits on the
        // DeadObject or Bullet layer. Example: a bullet body on the Bullet layer hits the root
        // collider and the character falls; contacts without a Rigidbody are ignored while alive.
        if (IsDead || (collision.rigidbody != null && (collision.rigidbody.gameObject.layer == LayerMask.NameToLayer("DeadObject") || collision.rigidbody.gameObject.layer == LayerMask.NameToLayer("Bullet"))))
        {
            EnableRagdoll();
        }
    }
}
