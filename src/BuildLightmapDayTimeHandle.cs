/*
 * Sets the shader float _LightValue on every material in buildMaterials to 0 by day or 1 by night,
 * using nowTime from LanvozaDayTimeSystem's singleton each frame, in edit mode as in play. Freash
 * picks day or night, and ChangeToDay and ChangeToNight write only when isDay flips, so materials
 * are touched once per switch. Nothing changes while the singleton is null.
 */
using LPHintInfo;
using UnityEngine;

/// <summary>
/// 编辑器下改变光照贴图颜色 主要为了节约内存只存一份光照 通过shader传值来进行
/// </summary>
[ExecuteInEditMode]
public class BuildLightmapDayTimeHandle : MonoBehaviour
{

    public Material[] buildMaterials;

    //实时的输入  0 白天 1 夜晚
	public float currentLightValue = 0;
	
	/// <summary>
	/// Both bounds are exclusive: with the defaults, nowTime 9 or 18 counts as night and 12 as day.
	/// </summary>
	public float dayTimeStart = 9;

	public float dayTimeEnd = 18;
	
	// cache
	public bool isDay = true;
	

    // Update is called once per frame
    void Update()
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

	void ChangeToDay()
	{
		if (isDay == false)
		{
			isDay = true;
			SetLightValue(0);
		}
	}
	
	void ChangeToNight()
	{
		if (isDay)
		{
			 isDay = false;
             SetLightValue(1);
		}
	}

	void SetLightValue(float targetLightValue)
	{
		currentLightValue = targetLightValue;
		SetLightValue();
	}

    /// <summary>
    /// The menu entry pushes the current value to the materials by hand; empty slots are skipped.
    /// </summary>
    [ContextMenu("SetLightValue")]
    void SetLightValue()
    {
        for (int i = 0; i < buildMaterials.Length; i++)
        {
            if (buildMaterials[i] != null)
            {
                buildMaterials[i].SetFloat("_LightValue", currentLightValue);
            }
        }
    }
}
