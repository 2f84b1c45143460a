/*
 * Lays out the children in a fan around Center by angle, run from an editor context menu.
 */
using UnityEngine;

/// <summary>
/// 角度布局(父节点是中心)
/// </summary>
public class GridRotateAround : MonoBehaviour
{
    public Transform Center;
    public float SpaceAngle;
    public bool ResetRotate;

    [ContextMenu("Grid Item")]
    public void GridItem()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform tran = transform.GetChild(i);
            tran.transform.localPosition = Vector3.zero;
            // Each child starts at the parent's origin, then turns about z by i * SpaceAngle. With
            // a spacing of 30, child 2 sits at 60 degrees.
            tran.RotateAround(Center.transform.position, Vector3.forward, i * SpaceAngle);
            if (ResetRotate)
            {
                tran.rotation = Quaternion.identity;
            }
        }
    }

}
