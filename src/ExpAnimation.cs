/*
 * Moves a text label from start to end in local space over Duration seconds of unscaled time, then
 * runs the callback and destroys its GameObject.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ExpAnimation : MonoBehaviour
{
    public Text Label_txt;
    public float Duration = 0.5f;
    private System.Action OnEnd;

    public void Play(string txt, Vector3 startLocal, Vector3 endLocal, System.Action onEnd)
    {
        Label_txt.text = txt;
        OnEnd = onEnd;
        // Both ends get z = 0, so the motion stays in the local z = 0 plane.
        startLocal.z = 0;
        endLocal.z = 0;
        transform.localPosition = startLocal;
        StartCoroutine(_Motion(startLocal, endLocal));
    }
    IEnumerator _Motion(Vector3 start, Vector3 end)
    {
        float time = 0;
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
