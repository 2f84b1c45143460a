/*
 * Draws the bullet-time path and moves a crosshair along it. Init samples the BezierSpline on this
 * object into the LineRenderer, and OnDrawGizmos reruns it in edit mode so the line follows spline
 * edits. StartMotion spawns a crosshair that walks the spline at the level's speed and ends bullet
 * time when the path is complete. HintAimColor and CreatShootSprite cast a ray from the gun toward
 * the crosshair or shot point and colour the sprite by what it would hit. HintAimColor does
 * nothing until StartMotion has created the crosshair.
 */
using UnityEngine;
using BezierSolution;

/// <summary>
/// 该类挂载于子弹时间本身， 负责生成曲线和准心
/// </summary>
public class CrosshairController : MonoBehaviour
{
    public int PointCount = 100;
    LineRenderer m_Line;
    BezierSpline m_Bezier;
    Transform m_Crosshair;

    /// <summary>
    /// One hit result is shared by both raycast methods and overwritten on each cast.
    /// </summary>
    RaycastHit hit;

    public Vector3 CrosshairPos { get { return m_Crosshair.position; } }


    private void Start()
    {
        Init();
    }

    private void Init()
    {
        if (m_Line == null)
        {
            m_Line = gameObject.GetComponent<LineRenderer>();
        }
        if (m_Bezier == null)
        {
            m_Bezier = gameObject.GetComponent<BezierSpline>();
        }

        m_Line.positionCount = PointCount;

        for (int i = 0; i < PointCount; i++)
        {
            // The parameter is i / PointCount, so with 100 points the samples run from t = 0 to t
            // = 0.99 and never reach the spline's end at 1.
            m_Line.SetPosition(i, m_Bezier.GetPoint(i * 1f / PointCount));
        }
    }

    /// <summary>
    /// 根据准心速度播放准心运动
    /// </summary>
    public void StartMotion()
    {
        GameObject temp = Object.Instantiate(GameSetting.ObjCrosshair, transform);
        BezierWalkerWithSpeed walker = temp.GetComponent<BezierWalkerWithSpeed>();
        m_Crosshair = walker.transform;
        m_Crosshair.forward = transform.forward;
        // Speed falls back to 1 when no level is current.
        walker.speed = GameManager.CurrentLevel ==null? 1: GameManager.CurrentLevel.CrosshairSpeed;
        walker.spline = m_Bezier;

        // After completion m_Crosshair refers to a destroyed object, and Unity's null comparison
        // then makes HintAimColor return early.
        walker.onPathCompleted.AddListener(()=>
        {
            GameManager.Instance.BulletTimeEnd();
            Destroy(walker.gameObject);
        });
    }

    /// <summary>
    /// 产生射击点时进行射线检测 并更改相应的颜色
    /// </summary>
    /// <param name="targetPos"></param>
    /// <param name="shootPos"></param>
    public void CreatShootSprite(Vector3 targetPos, Vector3 shootPos)
    {
        GameObject go = Object.Instantiate(GameSetting.ObjShootPos, transform);

        go.transform.position = targetPos;
        go.transform.forward = transform.forward;
        // The ray reaches 100 units and only hits the Character and CrashObject layers; each hit
        // collider must have an attached Rigidbody. The marker is green for a non-hostage hit and
        // red for a hostage or a miss.
        if (Physics.Raycast(shootPos, targetPos - shootPos, out hit, 100f, 1 << LayerMask.NameToLayer("Character") | 1 << LayerMask.NameToLayer("CrashObject")))
        {
            if (hit.collider.attachedRigidbody.gameObject.tag != "Hostage")
            {
                go.GetComponentInChildren<SpriteRenderer>().color = Color.green;
            }
            else
            {
                go.GetComponentInChildren<SpriteRenderer>().color = Color.red;
            }
        }
        else
        {
            go.GetComponentInChildren<SpriteRenderer>().color = Color.red;
        }
    }

    /// <summary>
    /// 每帧检测 准心命中的物体 让准心改变相应的颜色
    /// </summary>
    public void HintAimColor(Vector3 shootPos)
    {
        if (m_Crosshair == null)
        {
            return;
        }

        if (Physics.Raycast(shootPos, CrosshairPos - shootPos, out hit, 100f, 1 << LayerMask.NameToLayer("Character") | 1 << LayerMask.NameToLayer("CrashObject")))
        {
            if (hit.collider.attachedRigidbody.gameObject.tag != "Hostage")
            {
                m_Crosshair.GetComponentInChildren<SpriteRenderer>().color = Color.green;
            }
            else
            {
                // Unlike the shot marker, the live crosshair uses white rather than red for a
                // hostage or a miss.
                m_Crosshair.GetComponentInChildren<SpriteRenderer>().color = Color.white;
            }
        }
        else
        {
            m_Crosshair.GetComponentInChildren<SpriteRenderer>().color = Color.white;
        }
    }

    #region 编辑器绘制曲线

    private void OnDrawGizmos()
    {
        //非运行状态
        if (!Application.isPlaying)
        {
            // Only in edit mode, so the path line is rebuilt while the spline is being edited.
            Init();
        }
    }
    #endregion
}
