using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene and one clock, as the player does, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player afresh: an empty scene, clocks at zero, no saved data.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Host.Reset();
    }

    /// <summary>
    /// Runs frames at 60 a second until done, or until 50 seconds have gone by.
    /// </summary>
    protected static void RunUntil(System.Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++)
        {
            Host.Frame(1f / 60f);
        }
    }
}
