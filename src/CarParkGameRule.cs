using UnityEngine;

/// <summary>
/// The level's rules: the level clock, whether the player drives, and the HUD and bus it serves.
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
    public static CarParkGameRule single;

    public CarParkUICtrl uiCtrl;
    public BusRoadInfo busRoadInfo;

    /// <summary>
    /// Level clock in seconds; it counts up each frame while it runs.
    /// </summary>
    public float time;
    public bool CarControl = true;
    bool isTimeRunning = true;

    void Awake()
    {
        single = this;
    }

    void Update()
    {
        if (isTimeRunning)
        {
            time += Time.deltaTime;
        }
    }

    public void StopTime()
    {
        isTimeRunning = false;
    }

    public void StartTime()
    {
        isTimeRunning = true;
    }

    public void ResetTime()
    {
        time = 0;
    }
}
