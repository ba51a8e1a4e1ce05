using UnityEngine;

/// <summary>
/// A script that the ad and billing SDK answers: a paid purchase, or a rewarded ad watched to
/// the end.
/// </summary>
public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }

    public virtual void OnRewardAdCompleted()
    {
    }
}
