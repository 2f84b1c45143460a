/*
 * Moves the camera between a level's camera spline, an observe point and Bezier-driven motion,
 * while easing the field of view toward a target each frame. Lerps run as coroutines that fire
 * OnMoveOver once on arrival, and StartMotion hands the transform to the Bezier walker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public static CameraController Instance { get; private set; }
    private Camera m_Camera;
    private BezierSolution.BezierWalkerWithSpeed m_BezierWalker;

    private Transform followTarget;
    private Transform observeTarget;
    private Vector3 followDir;
    private float targetFOV = 30;

    public System.Action OnMoveOver;

    private void Awake()
    {
        Instance = this;

        m_Camera = GetComponent<Camera>();
        m_BezierWalker = GetComponent<BezierSolution.BezierWalkerWithSpeed>();
        m_Camera.depthTextureMode = DepthTextureMode.Depth;
    }

    // Start is called before the first frame update
    void Start()
    {
        followDir = GameSetting.CameraDir;
    }

    // Update is called once per frame
    void Update()
    {
        // Uses unscaled time so the FOV keeps easing when Time.timeScale is lowered.
        m_Camera.fieldOfView = Mathf.Lerp(m_Camera.fieldOfView, targetFOV, Time.unscaledDeltaTime * GameSetting.CameraFOVSpeed);
        if (observeTarget != null)
        {
            transform.position = Vector3.Lerp(transform.position, observeTarget.position, Time.deltaTime * 5);
            transform.rotation = Quaternion.Lerp(transform.rotation, observeTarget.rotation, Time.deltaTime * 5);
        }
    }

    public void SetFollowDir(int fov, bool loadPath)
    {
        if (loadPath)
        {
            BezierSolution.BezierSpline spline = GameManager.Instance.GetLevelObjTransform("CameraLine").GetComponent<BezierSolution.BezierSpline>();

            m_BezierWalker.spline = spline;

            StartCoroutine(_LerpTo(spline.GetPoint(0), (Quaternion)spline.GetExtraData(0), GameSetting.CameraLerpSpeed));
        }
        targetFOV = fov;
    }

    public void StartMotion()
    {
        m_BezierWalker.NormalizedT = 0;
        m_BezierWalker.enabled = true;

        // Stops a running lerp so it can't fight the walker over the transform; that lerp's
        // OnMoveOver then never fires.
        StopAllCoroutines();
    }

    public void ResetBezierWalker()
    {
        m_BezierWalker.NormalizedT = 0;
        m_BezierWalker.enabled = false;
    }

    IEnumerator _LerpTo(Vector3 position, Quaternion rotation, float speed)
    {
        // WaitUntil evaluates the lambda once per frame, so the lerp step runs inside the
        // condition; it ends within 0.1 units of the target whether or not the rotation has caught
        // up.
        yield return new WaitUntil(() =>
        {
            transform.position = Vector3.Lerp(transform.position, position, Time.deltaTime * speed);
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * speed);
            return Vector3.Distance(transform.position, position) < 0.1f;
        });
        Debug.Log("Lerp Finish");
        OnMoveOver?.Invoke();
        // Cleared after invoking, so a callback runs for one arrival only and must be registered
        // again.
        OnMoveOver = null;
    }

    public void ObserveLevel(bool observe)
    {
        // Cancels any lerp in progress, so a pending OnMoveOver carries over to the new lerp.
        StopAllCoroutines();
        if (observe)
        {
            targetFOV = 60;
            var tran = GameManager.Instance.GetLevelObjTransform("CameraObserve");
            StartCoroutine(_LerpTo(tran.position, tran.rotation, 5));
        }
        else
        {
            targetFOV = 30;
            // Returning uses the spline set by SetFollowDir, so that must have run with loadPath
            // true first.
            StartCoroutine(_LerpTo(m_BezierWalker.spline.GetPoint(0), (Quaternion)m_BezierWalker.spline.GetExtraData(0), 5));
        }
    }

    [ContextMenu("Open Depth")]
    void OpenDepth()
    {
        Camera.main.depthTextureMode = DepthTextureMode.Depth;
    }
}
