/*
 * Moves this object to a stored local position while its direct children stay where they are in
 * world space. The stored position can be used as set, or it can first be derived by scaling the
 * current local position on each axis.
 */
using UnityEngine;

public class AnchorLocalPosition : MonoBehaviour {

    /// <summary>
    /// 目标位置
    /// </summary>
    public Vector3 targetPosition;

    /// <summary>
    /// 锚点距离
    /// </summary>
    public Vector3 anchorValue = Vector3.one;

    void Reset()
    {
        targetPosition = transform.localPosition;
    }

    /// <summary>
    /// 把物体锚点设置为当前位置的指定三维系数倍
    /// </summary>
    [ContextMenu("SetToAnchorPositionWithoutChangeChildren")]
    public void SetToAnchorPositionWithoutChangeChildren()
    {
        // Example: localPosition (4, 2, 6) with anchorValue (0.5, 1, 0) gives targetPosition (2,
        // 2, 0).
        targetPosition = transform.localPosition;
        targetPosition.x *= anchorValue.x;
        targetPosition.y *= anchorValue.y;
        targetPosition.z *= anchorValue.z;

        SetToTargetPositionWithoutChangeChildren();
    }

    /// <summary>
    /// 把物体锚点设置为预设的位置
    /// </summary>
    [ContextMenu("SetToTargetPositionWithoutChangeChildren")]
    public void SetToTargetPositionWithoutChangeChildren()
    {
        Vector3 adjust = transform.position;
        transform.localPosition = targetPosition;
        // This is the world-space shift caused by the move. Subtracting it from each direct child
        // cancels the shift, and deeper descendants follow their parents.
        adjust = transform.position - adjust;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            child.transform.position -= adjust;
        }
    }
}
