// Stand-in for the ad and billing SDK (SDKManager). No store or ad network is reached: the store
// answers unpaid unless a test's own call has made the next bill pay, a rewarded ad is ready
// unless set otherwise and completes when watched, and turning interstitials off is kept.
// It is compiled with the game, since it answers the game's SDKComponent.
public class SDKManager
{
    static SDKManager instance;

    bool payNextBill;
    public bool rewardAdReady = true;
    public bool interstitialsClosed;

    static SDKManager()
    {
        // A fresh start of the player begins with a new SDK: unpaid, ad ready, interstitials on.
        UnityEngine.Host.onReset += () => instance = null;
    }

    public static SDKManager Instance()
    {
        if (instance == null)
        {
            instance = new SDKManager();
        }
        return instance;
    }

    /// <summary>For tests only: the next bill is answered as paid.</summary>
    public void PayNextBill()
    {
        payNextBill = true;
    }

    public void BillItem(SDKComponent buyer, string key)
    {
        if (payNextBill)
        {
            payNextBill = false;
            buyer.BuySucceeded();
        }
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        interstitialsClosed = true;
    }

    public bool IsRewardAdReady()
    {
        return rewardAdReady;
    }

    public void WatchRewardAd(SDKComponent watcher)
    {
        if (rewardAdReady)
        {
            watcher.OnRewardAdCompleted();
        }
    }
}
