/*
 * On iPhone X series devices, sets this RectTransform's offsetMax to (0, 107) once at start.
 */
using UnityEngine;

public class IgnoreXAdaptive : MonoBehaviour
{
    void Start()
    {
        if (TUtility.IsIphoneXSeries() == false)
            return;
        RectTransform tran = gameObject.GetComponent<RectTransform>();

        if (UIManager.Instance == null || tran == null)
            return;

        tran.offsetMax = new Vector2(0, 107);
    }
}
