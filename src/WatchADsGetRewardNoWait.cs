/*
 * Shows a watch-ad button when SDKManager reports a rewarded ad ready and a no-ad button
 * otherwise, and fires OnReward when an ad completes. Start sets the buttons once. While no ad is
 * known ready, Update polls each frame and switches the buttons once one is. After a reward the
 * state returns to not ready, and keepTime blocks further completions for half a second.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WatchADsGetRewardNoWait : SDKComponent
{
    [Header("观看广告的按钮.")]
    public Button watchAdButton;

    [Header("没广告的按钮.")]
    public Button noAdButton;

    [Serializable]
    public class WatchAdEvent : UnityEvent
    {

    }

    public WatchAdEvent OnReward = new WatchAdEvent();
    private bool nowAdState;

    public string keyWord = string.Empty;
    private float keepTime;
    // Use this for initialization
    void Start()
    {
        watchAdButton.onClick.AddListener(OnWatchVideo);
        nowAdState = SDKManager.Instance().IsRewardAdReady();
        if (nowAdState)
        {
            watchAdButton.gameObject.SetActive(true);
            noAdButton.gameObject.SetActive(false);
        }
        else
        {
            watchAdButton.gameObject.SetActive(false);
            noAdButton.gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!nowAdState)
        {
            if (SDKManager.Instance().IsRewardAdReady())
            {
                nowAdState = true;
                watchAdButton.gameObject.SetActive(true);
                noAdButton.gameObject.SetActive(false);
            }
            else
            {
                watchAdButton.gameObject.SetActive(false);
                noAdButton.gameObject.SetActive(true);
            }
        }

        // delay state
        if(keepTime > 0)
        {
            // Unscaled time keeps the countdown running while the time scale is 0.
            keepTime -= Time.unscaledDeltaTime;
        }
    }

    /// <summary>
    /// 跳转激励视频广告并获得奖励
    /// </summary>
    public void OnWatchVideo()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        // A completion arriving within 0.5 seconds of the last rewarded one is ignored, so it does
        // not fire OnReward again.
        if(keepTime > 0)
        {
            return;
        }

        keepTime = 0.5f;
        // Resetting the flag makes Update poll for the next ready ad.
        nowAdState = false;
        watchAdButton.gameObject.SetActive(false);
        noAdButton.gameObject.SetActive(true);

        if (OnReward != null)
        {
            OnReward.Invoke();
        }
    }
}
