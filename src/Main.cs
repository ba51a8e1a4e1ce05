using GameDataEditor;

public class Main
{
    static Main single;

    GDEUserDataData userData;

    public static Main Sington()
    {
        if (single == null)
        {
            single = new Main();
        }
        return single;
    }

    /// <summary>
    /// The saved user record, loaded from saved data the first time.
    /// </summary>
    public GDEUserDataData GetUserData()
    {
        if (userData == null)
        {
            userData = new GDEUserDataData(GDEItemKeys.UserData_UserData);
            userData.LoadFromSavedData(GDEItemKeys.UserData_UserData);
        }
        return userData;
    }
}
