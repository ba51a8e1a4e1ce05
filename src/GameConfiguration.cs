using UnityEngine;
using GameDataEditor;

public class GameConfiguration
{
    /// <summary>
    /// Stars needed to unlock free mode.
    /// </summary>
    public static int NeedUnlockStar = 60;

    /// <summary>
    /// The stars of the saved levels level1 to level40, added up.
    /// </summary>
    public static int GetNowUnLockStar()
    {
        int stars = 0;
        for (int i = 1; i <= 40; i++)
        {
            GDELevelDataData level = new GDELevelDataData();
            level.LoadFromSavedData("level" + i);
            stars += level.nowStars;
        }
        return stars;
    }

    public static bool GetModeUnlockState()
    {
        return PlayerPrefs.GetInt("ModeUnlockState", 0) == 1;
    }
}
