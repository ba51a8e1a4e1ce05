using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BusTests : EngineTest
{
    [Fact]
    public void RidersBoardThroughTheirDoorsAndSit()
    {
        BusScene scene = BusScene.Build(5);
        Host.Frame(1f / 60f);
        List<BusSeatPosition> taken = scene.Board();
        Host.Run(12 * 60);

        Assert.Equal(5, taken.Count);
        Assert.Equal(5, taken.Distinct().Count());
        for (int i = 0; i < taken.Count; i++)
        {
            DancePeople rider = scene.riders[i];
            Assert.Equal(taken[i].getOnDoorIndex, rider.doorIndex);
            Assert.Equal(DancePeople.WalkingState.None, rider.walkingState);
            Assert.True(rider.danceAnimator.GetCurrentAnimatorStateInfo(0).IsName("Seated"));
            Assert.True((rider.transform.position - taken[i].transform.position).magnitude <= rider.thresholdValue);
        }
        Assert.Equal("5/8", scene.ui.passenge.text);
        Assert.Equal("00:12", scene.ui.gameTimeText.text);
    }
}
