/*
 * Remembers the player's control scheme. The index is read from the PlayerPrefs key "CtrlType" at
 * start and saved on every Choose call. Only the matching marker in yess is shown. Choose1 to
 * Choose3 map to Buttons, SteeringWheel and Tilt.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour
{
    public enum CtrlType
    {
        Buttons = 0,
        SteeringWheel = 1,
        Tilt = 2,

    }

    public CtrlType nowType = CtrlType.Buttons;
    public GameObject[] yess;
    public int nowChoose;

    // Use this for initialization
	void Start ()
    {
        nowChoose = PlayerPrefs.GetInt("CtrlType", 0);
        Freash();
    }

    void Freash()
    {
        for (int i = 0; i < yess.Length; i++)
        {
            yess[i].SetActive(false);
        }
        // The stored index must be smaller than yess.Length, or this line throws.
        yess[nowChoose].SetActive(true);
    }

    public void Choose1()
    {
        Choose(0);
    }

    public void Choose2()
    {
        Choose(1);
    }

    public void Choose3()
    {
        Choose(2);
    }

    public void Choose(int id)
    {
        nowChoose = id;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        nowType = (CtrlType)id;
        Freash();
    }


}
