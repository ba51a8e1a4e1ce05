using UnityEngine;

public class CityScene
{
    public static string cityLevelName = "City";

    // The level the city was last added to; a level load drops the city with it.
    static string cityAddedTo;

    /// <summary>
    /// Loads the city level additively unless it is loaded already.
    /// </summary>
    public static void CityCheck()
    {
        if (cityAddedTo == Application.loadedLevelName)
        {
            return;
        }
        cityAddedTo = Application.loadedLevelName;
        Application.LoadLevelAdditive(cityLevelName);
    }
}
