/*
 * Forwards animation events by method name to a target component chosen by a type name.
 */
using UnityEngine;

public class AnimationEventInvoke : MonoBehaviour
{
    public MonoBehaviour Target;
    public string TargetType;

    public void DoEvent(string methodName)
    {
        Target.Invoke(methodName, 0f);
    }

    [ContextMenu("Init Target")]
    void InitTarget()
    {
        // Yields null if the GameObject has no matching MonoBehaviour.
        Target = Target.gameObject.GetComponent(TargetType) as MonoBehaviour;
    }
}
