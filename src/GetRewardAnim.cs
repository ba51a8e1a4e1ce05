using UnityEngine;
using DG.Tweening;

public class GetRewardAnim : MonoBehaviour
{
    public float animTime = 1f;

    /// <summary>
    /// Shows the reward animation, and hides it again after animTime.
    /// </summary>
    public void PlayAnim()
    {
        gameObject.SetActive(true);
        DOVirtual.DelayedCall(animTime, () => { gameObject.SetActive(false); });
    }
}
