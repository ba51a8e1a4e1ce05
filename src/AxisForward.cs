/*
 * Turns this object every frame to face a target transform, using the root's up vector as up, and
 * then rolls it by a fixed angle about its own Z axis. When the component is reset, the target is
 * looked up by a naming convention.
 */
using UnityEngine;

public class AxisForward : MonoBehaviour {

    
	/// <summary>
    /// 目标执行方向
    /// </summary>
	public Transform targetTransform;

    /// <summary>
    /// 朝向后绕自身Z轴的旋转调整
    /// </summary>
    public float rotationAdjust;

    /// <summary>
    /// 重置的时候自动搜寻目标点
    /// </summary>
	public void Reset(){
		AutoFindTarget ();
	}

    /// <summary>
    /// 自动搜索自身的目标
    /// </summary>
	[ContextMenu("AutoFindTarget")]
	void AutoFindTarget(){
		// Looks for a direct child named after this object plus "Target". If none is found, it
		// looks for a sibling with that name.
		targetTransform = transform.FindChild (gameObject.name + "Target");
        if (targetTransform == null && transform.parent != null)
        {
            targetTransform = transform.parent.FindChild(gameObject.name + "Target");
        }
	}

    /// <summary>
    /// 重新命名带有“自身名称 + Target”的对象
    /// </summary>
    [ContextMenu("RenameTarget")]
    void RenameTarget()
    {
        if (targetTransform != null)
        {
            targetTransform.name = gameObject.name + "Target";
        }
    }

    void Update()
    {
        LookForwardWithAxis();
    }

	/// <summary>
	/// 朝向前进
	/// </summary>
	[ContextMenu("LookForwardWithAxis")]
	public void LookForwardWithAxis(){
		if (targetTransform == null) {
			return;
		}
		transform.LookAt (targetTransform, transform.root.up);
		transform.Rotate(0, 0, rotationAdjust, Space.Self);
	}

}
