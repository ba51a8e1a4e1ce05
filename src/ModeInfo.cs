using UnityEngine;

public class ModeInfo
{
    static ModeInfo single;

    public static ModeInfo GetSington()
    {
        if (single == null)
        {
            single = new ModeInfo();
        }
        return single;
    }

    /// <summary>
    /// Whether the player has unlocked free mode, from saved data.
    /// </summary>
    public bool UnlockFreeMode()
    {
        return PlayerPrefs.GetInt("UnlockFreeMode", 0) == 1;
    }
}
