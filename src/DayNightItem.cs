/*
 * Shows the dayItem objects and hides the nightItem objects when the singleton's nowTime lies
 * strictly between dayTimeStart and dayTimeEnd, and does the reverse otherwise. Freash runs on
 * enable and every frame, in edit mode too, and does nothing while LanvozaDayTimeSystem has no
 * singleton. No state is cached, so SetActive is called on every listed object each frame.
 */
using LPHintInfo;
using UnityEngine;

/// <summary>
/// 编辑器下显示 物体的显示与否 
/// </summary>
[ExecuteInEditMode]
public class DayNightItem : MonoBehaviour
{

    public GameObject[] nightItem;

    public GameObject[] dayItem;

    public float dayTimeStart = 9;

    public float dayTimeEnd = 18;


    // Update is called once per frame
    void Update()
    {
        Freash();
    }

    private void OnEnable()
    {
        Freash();
    }

    void Freash()
    {
        if (LanvozaDayTimeSystem.GetSington() == null)
        {
            return;
        }

        if (LanvozaDayTimeSystem.GetSington().nowTime > dayTimeStart && LanvozaDayTimeSystem.GetSington().nowTime < dayTimeEnd)
        {
            ChangeToDay();
        }
        else
        {
            ChangeToNight();
        }
    }

    /// <summary>
    /// Night objects are turned off before day objects are turned on; every array entry must be
    /// assigned.
    /// </summary>
    [ContextMenu("ChangeToDay")]
    void ChangeToDay()
    {
        for (int i = 0; i < nightItem.Length; i++)
        {
            nightItem[i].SetActive(false);
        }

        for (int i = 0; i < dayItem.Length; i++)
        {
            dayItem[i].SetActive(true);
        }
    }

    [ContextMenu("ChangeToNight")]
    void ChangeToNight()
    {
        for (int i = 0; i < nightItem.Length; i++)
        {
            nightItem[i].SetActive(true);
        }

        for (int i = 0; i < dayItem.Length; i++)
        {
            dayItem[i].SetActive(false);
        }
    }
}
