/*
 * Flies a UI coin from a randomly jittered start to an end point in local space, then runs the
 * callback and destroys itself. Play sets up the motion and starts the _Motion coroutine, which
 * moves the coin on unscaled time.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ui金币动画类
/// </summary>
public class CoinAnimation : MonoBehaviour
{

    public float Duration = 0.5f;
    public float CircleRange = 100f;
    private System.Action OnEnd;

    public void Play(Vector3 startLocal, Vector3 endLocal, System.Action onEnd = null)
    {
        Random.InitState((int)(Time.realtimeSinceStartup * 100));
        OnEnd = onEnd;
        // The start is moved by a random point inside a circle of radius CircleRange, so coins
        // played together spread out.
        startLocal += (Vector3)Random.insideUnitCircle * CircleRange;
        startLocal.z = 0;
        endLocal.z = 0;
        transform.localPosition = startLocal;
        StartCoroutine(_Motion(startLocal, endLocal));
    }
    IEnumerator _Motion(Vector3 start, Vector3 end)
    {
        float time = 0;
        // The predicate runs once per frame and moves the coin by time / Duration. Unscaled time
        // keeps it moving while the time scale is zero.
        yield return new WaitWhile(() =>
        {
            transform.localPosition = Vector3.Lerp(start, end, time / Duration);
            time += Time.unscaledDeltaTime;
            return time < Duration;
        });

        if (OnEnd != null)
            OnEnd();
        Destroy(gameObject);
    }
}
