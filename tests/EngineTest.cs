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
}
