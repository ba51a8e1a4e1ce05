/*
 * Drives Animator IK goals and hints from lists of target transforms edited in the inspector.
 * Unity calls OnAnimatorIK during the IK pass. That call walks every goal entry and then every
 * hint entry. Each entry either pulls the limb toward its target with the entry's weight or gets
 * weight zero. The Set...Weight methods only change the stored weights, which take effect on the
 * next IK pass. At Start the MeshRenderers on the goal targets are hidden, and the EnableRender
 * context menu shows them again.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(Animator))]
public class AnimatorIKControl : MonoBehaviour {

    /// <summary>
    /// This field must be assigned by hand, because RequireComponent only guarantees that an
    /// Animator exists on the object. While this field is null, no IK is applied.
    /// </summary>
    public Animator animator;

    public List<IKConfigure> iKConfigures = new List<IKConfigure>();
    public List<IKHintConfigure> iKHintConfigures = new List<IKHintConfigure>();

    void Start()
    {
        DisableRender();
    }
    [ContextMenu("DisableRender")]
    public void DisableRender()
    {
        ToggleTargetTransformRender(false);
    }
    [ContextMenu("EnableRender")]
    public void EnableRender()
    {
        ToggleTargetTransformRender(true);
    }

    /// <summary>
    /// Only goal targets in iKConfigures are affected, so hint targets keep their renderer state.
    /// </summary>
    void ToggleTargetTransformRender(bool flag)
    {
        MeshRenderer mr;
        for (int i = 0; i < iKConfigures.Count; i++)
        {
            if (iKConfigures[i].targetTransform != null)
            {
                mr = iKConfigures[i].targetTransform.GetComponent<MeshRenderer>();
                if (mr != null)
                {
                    mr.enabled = flag;
                }
            }
        }
    }

    void OnAnimatorIK()
    {
        if (animator != null)
        {
            for (int i = 0; i < iKConfigures.Count; i++)
            {
                OnAnimatorIK(iKConfigures[i]);
            }
            for (int i = 0; i < iKHintConfigures.Count; i++)
            {
                OnAnimatorIKHint(iKHintConfigures[i]);
            }
        }
    }

    public void OnAnimatorIK(IKConfigure configure)
    {
        // An inactive entry, or one with no target, gets weight zero, which leaves the limb to the
        // animation alone.
        if (configure.ikActive && configure.targetTransform != null)
        {
            animator.SetIKPositionWeight(configure.targetIk, configure.weight);
            animator.SetIKRotationWeight(configure.targetIk, configure.weight);
            animator.SetIKPosition(configure.targetIk, configure.targetTransform.position);
            animator.SetIKRotation(configure.targetIk, configure.targetTransform.rotation);
        }
        else
        {
            animator.SetIKPositionWeight(configure.targetIk, 0);
            animator.SetIKRotationWeight(configure.targetIk, 0);
        }
    }
    public void OnAnimatorIKHint(IKHintConfigure hintConfigure)
    {
        if (hintConfigure.ikActive && hintConfigure.targetTransform != null)
        {
            animator.SetIKHintPosition(hintConfigure.targetIkHint, hintConfigure.targetTransform.position);
            // Hints only set a position and weight, with no rotation.
            animator.SetIKHintPositionWeight(hintConfigure.targetIkHint, hintConfigure.weight);
        }
        else
        {
            animator.SetIKHintPositionWeight(hintConfigure.targetIkHint, 0);
        }
    }
    public void SetIkControlWeight(float targetWeight)
    {
        for (int i = 0; i < iKConfigures.Count; i++)
        {
            iKConfigures[i].weight = targetWeight;
        }
    }
    /// <summary>
    /// Every entry with the given goal is updated, so duplicate entries for one goal all get the
    /// same weight.
    /// </summary>
    public void SetTargetIkControlWeight(AvatarIKGoal targetIk, float targetWeight)
    {
        for (int i = 0; i < iKConfigures.Count; i++)
        {
            if (iKConfigures[i].targetIk == targetIk)
            {
                iKConfigures[i].weight = targetWeight;
            }
        }
    }
    public void SetIkHintControlWeight(float targetWeight)
    {
        for (int i = 0; i < iKHintConfigures.Count; i++)
        {
            iKHintConfigures[i].weight = targetWeight;
        }
    }
    public void SetTargetIkHintControlWeight(AvatarIKHint targetIkHint, float targetWeight)
    {
        for (int i = 0; i < iKHintConfigures.Count; i++)
        {
            if (iKHintConfigures[i].targetIkHint == targetIkHint)
            {
                iKHintConfigures[i].weight = targetWeight;
            }
        }
    }
}
/// <summary>
/// Serializable so that the lists appear in the inspector. weight starts at 1, which is the full IK
/// pull.
/// </summary>
[System.Serializable]
public class IKConfigure
{
    public bool ikActive;
    public AvatarIKGoal targetIk;
    public Transform targetTransform;
    public float weight = 1;
}
[System.Serializable]
public class IKHintConfigure
{
    public bool ikActive;
    public AvatarIKHint targetIkHint;
    public Transform targetTransform;
    public float weight = 1;
}
