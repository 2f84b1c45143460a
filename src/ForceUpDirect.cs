/*
 * Each frame, in edit mode too, aligns the object's up axis with world up.
 */
using UnityEngine;

/// <summary>
/// 强制works节点上方向和世界坐标系对应
/// </summary>
[ExecuteInEditMode]
public class ForceUpDirect : MonoBehaviour
{

    private void Update()
    {
        transform.up = Vector3.up;
    }
}
