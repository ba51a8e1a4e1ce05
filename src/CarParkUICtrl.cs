/*
 * Drives the in-game UI of a parking level. Each frame it writes gameRule.time as mm:ss and the
 * bus passenger text. It opens the pause, win and fail panels with named UITween animations.
 * Settlement values arrive through SetWinInfo and SetGoodInfo as numbers plus "main,sub" strings:
 * the part before the comma goes to the label and the part after it to a Text under the label's
 * first child. ShowReward adds money only after the cash animation's animTime has passed.
 * FreashCtrl broadcasts a "FreashCtrl" notification at start and whenever the pause panel closes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class CarParkUICtrl : MonoBehaviour
{   
    public CarParkGameRule gameRule;
    public MissionInfoUI missionInfoUI;
    
    //默认显示UI
    public Text gameTimeText;
    public Text infoText;
    public GameObject pause;
    public GameObject win;
    public GameObject fail;

    //结算界面
    public Text starBonue;
    public Text timeBonus;
    public Text goodsBonus;
    public Text totalBonus;
    
    public Text starInfo;
    public Text timeInfo;
    public Text goodInfo;
    public Text bestTime;

    public GameObject blackmask;

    public bool isShowFail;
    public GameObject[] ctrls;

    public TwoStateButton[] cameraButtons;
    public Button skipWalkingAnimationButton;

    public List<GameObject> gameUIControl = new List<GameObject>();
    public Text passenge;

    public Text cashAnimText;
    public GetRewardAnim cashAnim;
    public int nowGameGetMoney;
    public Text OverInfo;

	public List<GameObject> ObjectInPromode = new List<GameObject>();
	public List<GameObject> ObjectInFreeMode = new List<GameObject>();

    // Use this for initialization
    void Start ()
    {
        // The mask object is destroyed half a second after start, so it only covers the opening
        // moment of the scene.
        Destroy(blackmask, 0.5f);
        FreashCtrl();

    }

    public void OpenPause()
    {
        pause.SetActive(true);
        UITween.ShowTween("Pause");

    }

    public void ClosePause()
    {
        FreashCtrl();
        UITween.HideTween("Pause");
        // The pause panel is switched off 0.5 s later rather than at once, so the hide tween has
        // time to play on a still-active object.
        DG.Tweening.DOVirtual.DelayedCall(0.5f, () => { this.pause.SetActive(false); });
    }

	public void OpenFail()
	{
        // The flag makes repeated calls show the fail panel and its tween only once, and nothing
        // in this class clears it.
        if (!isShowFail)
        {
            fail.SetActive(true);
            UITween.ShowTween("Fail");  
            isShowFail = true;
        }
    }

    public void FreashCtrl()
    {
        // Objects registered with NotificationCenter under "FreashCtrl" receive this.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashCtrl");
    }

    public void OpenWin()
    {
        
        Debug.Log(">>>>>>>>>OpenWin");
        win.SetActive(true);

        UITween.ShowTween("win");  	
    }

    public string GetTimeString(float mtime)
    {
        // Splits seconds into minutes and seconds, e.g. 125.7 gives "02:05"; fractions are
        // truncated, not rounded.
        int minute = (int)(mtime / 60);
        int second = (int)(mtime - minute * 60);

        return minute.ToString("00") + ":" + second.ToString("00");

    }

    public void SetWinInfo(int starB, int timeB, string starsinfoB, string timeinfoB, int Personbonus)
    {
        // Only the time bonus is kept as the money earned, not the total shown below.
        nowGameGetMoney = timeB;
        starBonue.text = string.Empty + starB;
        timeBonus.text = string.Empty + timeB;
        // The total sums all three bonuses, so 100 stars, 50 time and 20 person gives "170",
        // although the person bonus has no label of its own here.
        totalBonus.text = string.Empty + (starB + timeB  +   Personbonus);

        // The string must contain a comma, or starInfos[1] throws; "3 Stars,Perfect" puts "3
        // Stars" on the label and "Perfect" on the child's Text.
        string []starInfos = starsinfoB.Split(',');
        starInfo.text = starInfos[0];
        starInfo.transform.GetChild(0).GetComponentInChildren<Text>().text = starInfos[1];

        // The whole string is assigned first and then replaced by its part before the first comma.
        timeInfo.text = timeinfoB;
        string[] timeInfos = timeinfoB.Split(',');
        timeInfo.text = timeInfos[0];
        timeInfo.transform.GetChild(0).GetComponentInChildren<Text>().text = timeInfos[1];

    }

    public void SetGoodInfo(int goodNumber_, string goodInfo_)
    {
        goodsBonus.text = string.Empty + goodNumber_.ToString();

        // As with the star and time info, goodInfo_ needs a comma so that index 1 exists.
        string[] goodIndfos = goodInfo_.Split(',');
        goodInfo.text = goodIndfos[0];
        goodInfo.transform.GetChild(0).GetComponentInChildren<Text>().text = goodIndfos[1];
    }

    // Update is called once per frame
	void Update ()
    {
        FreashTime();
    }

    //显示文本提示
    public void ShowInfo(string info)
    {
        infoText.text = info;
        OverInfo.text = info;
        UITween.ShowTween("ShowInfo");
    }

    public void ShowMissionInfo(string info, bool issuccess)
    {
        missionInfoUI.ShowInfo(info, issuccess);
    }

    void FreashTime()
    {


        // Same truncating split as GetTimeString, so 59.9 seconds still shows "00:59".
        int minite = (int)(gameRule.time / 60);
        int second = (int)(gameRule.time - minite * 60);
        gameTimeText.text = minite.ToString("00") + ":" + second.ToString("00");

        // The passenger line is refreshed only while the game rule singleton has bus road info;
        // otherwise the last text stays.
        if (CarParkGameRule.single.busRoadInfo != null)
        {
            passenge.text = CarParkGameRule.single.busRoadInfo.PeopleInfoStr;
        }
     
    }

    public void ShowGameUI()
    {
        for (int i = 0; i < gameUIControl.Count; i++)
        {
            gameUIControl[i].SetActive(true);
        }
    }

    public void HideGameUI()
    {
        for (int i = 0; i < gameUIControl.Count; i++)
        {
            gameUIControl[i].SetActive(false);
        }
    }

    public void ShowReward(int reward)
    {//增加金钱
        cashAnimText.text = "+" + reward.ToString();
        cashAnim.PlayAnim();
        // Money and the "Buy" sound are applied after animTime, so they land when the cash
        // animation ends and not when it starts.
        DG.Tweening.DOVirtual.DelayedCall(cashAnim.animTime, () => {
            Main.Sington().GetUserData().money += reward;
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");

        });
    }
	/// <summary>
	/// true shows the free-mode objects and hides the pro-mode ones; false does the reverse.
	/// </summary>
	public void SetMode(bool freeModeFlag)
	{
		ToggleItems(!freeModeFlag, ObjectInPromode);
		ToggleItems(freeModeFlag, ObjectInFreeMode);
	}

	/// <summary>
	/// Null entries are skipped, and SetActive is called only when the active state actually
	/// differs.
	/// </summary>
	public static void ToggleItems(bool flag, List<GameObject> items)
	{
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i] != null)
			{
				if (items[i].activeSelf != flag)
				{
					items[i].gameObject.SetActive(flag);
				}
			}
		}
	}
}
