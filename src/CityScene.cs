using UnityEngine;

public class CityScene
{
    public static string cityLevelName = "City";

    // Made in the level the city was added to; a level load removes it with the city, so the
    // next check adds the city again, the same level loaded again included.
    static GameObject cityMarker;

    /// <summary>
    /// Loads the city level additively unless it is loaded already.
    /// </summary>
    public static void CityCheck()
    {
        if (cityMarker != null)
        {
            return;
        }
        cityMarker = new GameObject(cityLevelName);
        Application.LoadLevelAdditive(cityLevelName);
    }
}
