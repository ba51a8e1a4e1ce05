/*
 * Shows the player's progress toward unlocking Free Run Mode as a star count, a bar and a hint
 * text. Start hides the object when ModeInfo reports the free mode unlocked or GameConfiguration
 * reports the mode unlocked; otherwise it sets the hint and places the bar from the star ratio in
 * CalculateStar. ShowHint gives the same kind of message as a FreeModHit popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockStarShow : MonoBehaviour
{
    public Image scheduleImage;
    public RectTransform mask;
    public Text nowNum;
    public Text needNum;
    public Vector2 minMaskPos;
    public Vector2 maskPos;
    public Text ShowHintInfo;
    public Text Tip;

    // Use this for initialization
    void Start()
    {
        if (ModeInfo.GetSington().UnlockFreeMode())
        {
            gameObject.SetActive(false);
            // Deactivating this object does not stop Start, so the Tip text is still set.
            Tip.text = "Free Run Mode has been unlocked.You can go main menu to play. ";
        }
        else
        {
            if (GameConfiguration.GetModeUnlockState())
            {
                gameObject.SetActive(false);
            }
            else
            {
                // Reaching the needed count of stars shows the unlocked hint.
                if (GameConfiguration.GetNowUnLockStar() >= GameConfiguration.NeedUnlockStar)
                {
                    GetComponentInChildren<UITween>().Show();
                    ShowHintInfo.text = "Free Run Mode has been unlocked.You can go main menu to play.";
                }
                else
                {
                    ShowHintInfo.text =
                        "Free Run Mode won't be unlocked until you get " + GameConfiguration.NeedUnlockStar + " stars";
                }
            }
            CalculateStar();
        }
    }

    public void ShowHint()
    {
        if (GameConfiguration.GetNowUnLockStar() >= GameConfiguration.NeedUnlockStar)
        {
            FreeModHit.ShowHit("New mode has been unlocked.",2);
        }
        else
        {
            FreeModHit.ShowHit("Free Run Mode won't be unlocked until you get " + GameConfiguration.NeedUnlockStar + " stars",2);
        }
    }

    void CalculateStar()
    {
        var nowNum = GameConfiguration.GetNowUnLockStar();

        // Progress is clamped to 0..1: 5 of 10 stars gives 0.5, and 15 of 10 gives 1.
        var value = Mathf.Clamp((float)nowNum / GameConfiguration.NeedUnlockStar, 0, 1);
        var pos = mask.anchoredPosition;

        // pos is a copy of the mask's anchored position; its interpolated x goes to the schedule
        // image, whose y stays.
        pos.x = GetRealValue(minMaskPos.x, maskPos.x, value);

        var pos2 = scheduleImage.GetComponent<RectTransform>().anchoredPosition;
        pos2.x = pos.x;
        scheduleImage.GetComponent<RectTransform>().anchoredPosition = pos2;
        // The local nowNum hides the field, hence this.nowNum for the Text.
        this.nowNum.text = nowNum + "/";
        needNum.text = GameConfiguration.NeedUnlockStar.ToString();
    }

    /// <summary>
    /// Linear interpolation: with p1 -100, p2 200 and fraction 0.5, the result is 50.
    /// </summary>
    float GetRealValue(float p1, float p2, float fraction)
    {
        return p1 + (p2 - p1)*fraction;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
