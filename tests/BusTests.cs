using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class BusTests : EngineTest
{
    /// <summary>
    /// One frame at 60 frames a second: the 12 * 60 frames of the first test show on the clock as
    /// 00:12.
    /// </summary>
    const float Dt = 1f / 60f;

    /// <summary>
    /// Bare node with no parent at the given position, used as a path point or an end point.
    /// </summary>
    static Transform Point(float x, float y, float z)
    {
        return BusScene.Node("Point", null, new Vector3(x, y, z)).transform;
    }

    /// <summary>
    /// Runs one frame after creating the rider, so it has been through a frame before a test drives
    /// it directly.
    /// </summary>
    static DancePeople StartedRider(Vector3 position)
    {
        DancePeople rider = BusScene.Rider("Rider", position);
        Host.Frame(Dt);
        return rider;
    }

    [Fact]
    public void RidersBoardThroughTheirDoorsAndSit()
    {
        BusScene scene = BusScene.Build(5);
        Host.Frame(Dt);
        scene.Layout();
        List<BusSeatPosition> taken = scene.Board();
        // Twelve seconds of frames are enough for all five riders to walk in and sit down.
        Host.Run(12 * 60);

        Assert.Equal(5, taken.Distinct().Count());
        for (int i = 0; i < taken.Count; i++)
        {
            DancePeople rider = scene.riders[i];
            // Rider i got seat i, and its door index now matches that seat's boarding door.
            Assert.Equal(taken[i].getOnDoorIndex, rider.doorIndex);
            Assert.Equal(DancePeople.WalkingState.None, rider.walkingState);
            Assert.True(rider.CheckAnimatorState("Seated"));
            Assert.True((rider.transform.position - taken[i].transform.position).magnitude <= rider.thresholdValue);
        }
        // Five riders against the eight seats of the bus.
        Assert.Equal("5/8", scene.ui.passenge.text);
        Assert.Equal("00:12", scene.ui.gameTimeText.text);
    }

    [Fact]
    public void SeatInfoGivesRowsDoorsNamesAndPathsAndDropsDeadEntries()
    {
        BusScene scene = BusScene.Build(0);
        // Calls the context-menu method by name to fill scene.seats with the bus's seats and
        // paths.
        Host.ContextMenu(scene.seats, "GetSeatPositionArray");
        // A destroyed seat and a null path point are planted so that CaculateSeatInfo has dead
        // entries to drop.
        BusSeatPosition lost = BusScene.Add<BusSeatPosition>("Lost");
        Object.DestroyImmediate(lost.gameObject);
        scene.seats.emptySeatPositions.Add(lost);
        scene.seats.walkOnPath[1].pathPoints.Add(null);
        // The first seat's seated position is read while its child exists, then read again after
        // the child is destroyed, which must clear it.
        BusSeatPosition bare = scene.seats.emptySeatPositions[0];
        Transform kept = bare.transform.GetChild(0);
        Host.ContextMenu(bare, "GetSeatedStatePosition");
        Object.DestroyImmediate(kept.gameObject);
        Host.ContextMenu(bare, "GetSeatedStatePosition");
        Host.ContextMenu(scene.seats, "CaculateSeatInfo");

        // Eight seats remain because the destroyed one is dropped, and the planted null no longer
        // counts among the path points.
        Assert.Equal(8, scene.seats.emptySeatPositions.Count);
        Assert.Equal(3, scene.seats.walkOnPath[1].pathPoints.Count);
        // Uses == rather than Assert.Null, because a destroyed object also compares equal to null
        // here.
        Assert.True(bare.seatedStatePotiion == null);
        BusSeatPosition back = scene.seats.emptySeatPositions.Last();
        Assert.Equal("Seat 5_1", back.name);
        Assert.Equal(1, back.getOnDoorIndex);
        Assert.Equal(1, back.getOffDoorIndex);
        // The boarding path runs from outside the door, through the door point and the aisle, to
        // the seat. The leaving path is that list reversed without the seat: reversing Out1,
        // UphillWalk, Aisle10, Aisle10, Aisle11, Aisle12, Seat 5_1 and dropping the seat gives the
        // list below.
        Assert.Equal(new[] { "Out1", "UphillWalk", "Aisle10", "Aisle10", "Aisle11", "Aisle12", "Seat 5_1" }, back.getOnPath.Select(p => p.name));
        Assert.Equal(new[] { "Aisle12", "Aisle11", "Aisle10", "Aisle10", "UphillWalk", "Out1" }, back.getOffPath.Select(p => p.name));
    }

    [Fact]
    public void OverflowAtOneDoorIsPouredIntoTheOther()
    {
        BusScene scene = BusScene.Build(6);
        // All six riders queue at door 0.
        scene.riders.ForEach(r => r.doorIndex = 0);
        scene.Layout();
        List<BusSeatPosition> taken = scene.Board();

        // Four riders fit at door 0, and the two left over are moved to door 1; 8 - 6 = 2 seats
        // stay empty.
        Assert.Equal(4, scene.riders.Count(r => r.doorIndex == 0));
        Assert.Equal(2, scene.riders.Count(r => r.doorIndex == 1));
        for (int i = 0; i < taken.Count; i++)
        {
            Assert.Equal(taken[i].getOnDoorIndex, scene.riders[i].doorIndex);
        }
        Assert.Equal(2, scene.seats.emptySeatPositions.Count);
    }

    [Fact]
    public void ForbiddenSeatsAreHeldBackUntilTheEmptyOnesAreTooFew()
    {
        BusScene few = BusScene.Build(2);
        few.Layout();
        // Holds back half of the eight seats, which is four of them.
        few.seats.ForbiddenLastSeats(0.5f);
        few.Board();
        // With only two riders, the four held-back seats stay untouched and both riders board at
        // door 0.
        Assert.Equal(4, few.seats.forbiddenSeatPositions.Count);
        Assert.All(few.seats.usedSeatPositions, s => Assert.Equal(0, s.getOnDoorIndex));

        Host.Reset();
        BusScene full = BusScene.Build(8);
        full.Layout();
        full.seats.ForbiddenLastSeats(0.5f);
        List<BusSeatPosition> taken = full.Board();
        // Eight riders need every seat, so the held-back seats are released and all eight riders
        // get distinct seats.
        Assert.Equal(8, taken.Distinct().Count());
        Assert.Empty(full.seats.forbiddenSeatPositions);
    }

    [Fact]
    public void RidersAtAHeldBackDoorTakeTheSeatsStillFreeAtAnother()
    {
        BusScene scene = BusScene.Build(4);
        scene.Layout();
        scene.seats.ForbiddenLastSeats(0.5f);
        List<DancePeople> front = scene.riders.Where(r => r.doorIndex == 0).ToList();
        List<DancePeople> back = scene.riders.Where(r => r.doorIndex == 1).ToList();
        // The front-door pair is seated first and takes two of the four free seats; the back-door
        // pair asks second.
        scene.seats.GetWalkOnSeatPositionList(ref front);
        List<BusSeatPosition> taken = scene.seats.GetWalkOnSeatPositionList(ref back);

        // The back pair takes the last two free seats and is moved to door 0, the door of those
        // seats. The four held-back seats stay held because the free ones were enough.
        Assert.Equal(2, taken.Count);
        Assert.All(back, r => Assert.Equal(0, r.doorIndex));
        Assert.Empty(scene.seats.emptySeatPositions);
        Assert.Equal(4, scene.seats.forbiddenSeatPositions.Count);
    }

    [Fact]
    public void LeavingTakesUsedSeatsBackBackRowFirst()
    {
        BusScene scene = BusScene.Build(5);
        scene.Layout();
        scene.Board();
        // Two of the five used seats are handed back, back row first, and return to the empty
        // list: 3 + 2 = 5.
        List<BusSeatPosition> leaving = scene.seats.GetWalkOffSeatPositionList(2);
        Assert.Equal(2, leaving.Count);
        Assert.True(leaving[0].rowIndex >= leaving[1].rowIndex);
        Assert.Equal(5, scene.seats.emptySeatPositions.Count);
        // An argument of -1 takes every used seat still left, which is 3 here.
        Assert.Equal(3, scene.seats.GetWalkOffSeatPositionList(-1).Count);
        Assert.Empty(scene.seats.usedSeatPositions);
    }

    [Fact]
    public void ArrivingRidersAreEasedTowardTheirSeat()
    {
        BusScene scene = BusScene.Build(2);
        scene.Layout();
        List<BusSeatPosition> taken = scene.Board();
        BusSeatPosition inside = taken[0];
        BusSeatPosition outside = taken[1];
        // One rider is put 0.5 in front of its seat and the other 10 units away; both are then
        // marked as arriving.
        inside.people.transform.position = inside.transform.position + new Vector3(0, 0, 0.5f);
        outside.people.transform.position = new Vector3(10, 0, 0);
        inside.people.walkingState = DancePeople.WalkingState.Arriving;
        outside.people.walkingState = DancePeople.WalkingState.Arriving;
        // Marks as used a seat that has no rider, so the update also meets a seat with nobody on
        // it.
        scene.seats.usedSeatPositions.Add(scene.seats.emptySeatPositions[0]);
        Host.Run(10);
        // After 10 frames the near rider has risen toward its seated position. The far rider stays
        // on the ground and has moved only part of the way, staying between its seat and x = 9.
        Assert.True(inside.people.transform.position.y > 0.1f);
        Assert.Equal(0, outside.people.transform.position.y);
        Assert.InRange(outside.people.transform.position.x, outside.transform.position.x, 9);
        Host.Run(180);
        // Three more seconds settle the near rider onto its seated position.
        Assert.True((inside.people.transform.position - inside.seatedStatePotiion.position).magnitude < 0.01f);
    }

    [Fact]
    public void WalkingAPathWaitsSkipsPointsAndFinishesIdleOrSeated()
    {
        List<Transform> path = new List<Transform> { Point(0, 0, 0), Point(0, 0, 2), Point(0, 0, 4), Point(0, 0, 6) };
        DancePeople leaving = StartedRider(new Vector3(5, 0, 0));
        // The rider is placed on path[1] at once and waits there: 55 frames, just under one
        // second, have not moved it.
        leaving.WalkToTarget(new List<Transform>(path), DancePeople.WalkingState.GetOff, 1f, 2);
        Assert.Equal(path[1].position, leaving.transform.position);
        Host.Run(55);
        Assert.Equal(path[1].position, leaving.transform.position);
        RunUntil(() => leaving.walkingState == DancePeople.WalkingState.None);
        // Extra frames after the walk ends show that the rider stays on the last point, standing
        // idle.
        Host.Run(90);
        Assert.Equal(path[3].position, leaving.transform.position);
        Assert.True(leaving.CheckAnimatorState("IdleStand"));

        DancePeople boarding = StartedRider(new Vector3(5, 0, 0));
        boarding.WalkToTarget(path.ToArray(), DancePeople.WalkingState.GetOn);
        Host.Run(30);
        // SkipWalk, called partway along, places the rider on the last point, ends the walk and
        // seats the rider at once.
        boarding.SkipWalk();
        Assert.Equal(path[3].position, boarding.transform.position);
        Assert.Equal(DancePeople.WalkingState.None, boarding.walkingState);
        Assert.True(boarding.CheckAnimatorState("Seated"));
    }

    [Fact]
    public void ARiderSnappedToANewPathWalksItFromItsFirstPoint()
    {
        DancePeople rider = StartedRider(Vector3.zero);
        // The closing tween time is zero, so the first walk finishes without a closing tween.
        rider.finishGetOffTweenTime = 0;
        rider.WalkToTarget(new[] { Point(0, 0, 0), Point(0, 0, 1), Point(0, 0, 2) }, DancePeople.WalkingState.GetOff);
        RunUntil(() => rider.walkingState == DancePeople.WalkingState.None);
        Transform[] path = { Point(1, 0, 0), Point(1, 0, 3), Point(4, 0, 3), Point(4, 0, 0), Point(6, 0, 0) };
        // Starting a new path moves the rider straight to its first point, wherever the previous
        // walk left it.
        rider.WalkToTarget(path, false);
        Assert.Equal(path[0].position, rider.transform.position);

        bool reachedSecond = false;
        RunUntil(() =>
        {
            // Checked on every frame because the rider only passes this corner; the flag stays set
            // once the rider comes within its threshold.
            reachedSecond |= (rider.transform.position - path[1].position).magnitude < rider.thresholdValue;
            return rider.walkingState == DancePeople.WalkingState.None;
        });
        Assert.True(reachedSecond);
        Assert.Equal(path[4].position, rider.transform.position);
    }

    [Fact]
    public void WalkingForwardClimbsAndDescendsTheGround()
    {
        // The ground's top is at y = 0 (centre -0.5, height 1). The step's top is at 0.15 + 0.3 /
        // 2 = 0.3, and the step spans z 2 to 4. Both are put on the ground layer.
        BusScene.Node("Ground", null, new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        GameObject step = BusScene.Node("Step", null, new Vector3(0, 0.15f, 3));
        step.AddComponent<BoxCollider>().size = new Vector3(4, 0.3f, 2);
        step.layer = BusScene.GroundLayer;
        GameObject.Find("Ground").layer = BusScene.GroundLayer;
        DancePeople rider = StartedRider(Vector3.zero);
        rider.WalkToForward();
        Host.Run(180);
        // After three seconds the rider is near z = 3 and on top of the step at about 0.3; three
        // more seconds take it past z = 4 and back down to 0.
        Assert.InRange(rider.transform.position.z, 2.9f, 3.1f);
        Assert.InRange(rider.transform.position.y, 0.27f, 0.33f);
        Host.Run(180);
        Assert.InRange(rider.transform.position.y, -0.03f, 0.03f);
    }

    [Fact]
    public void RidersGreetOnceWhenCrossingTheBusSpace()
    {
        BusScene scene = BusScene.Build(1);
        DancePeople rider = scene.riders[0];
        // One clip in each list, so the expected sound names are fixed.
        rider.helloAudio = new[] { "Hello" };
        rider.byeAudio = new[] { "Bye" };
        rider.playAudioRate = 1;
        Host.Frame(Dt);
        scene.Layout();
        scene.Board();
        // InBusSpace is checked on every frame, yet the greeting plays only once for the whole
        // stay.
        for (int i = 0; i < 600; i++)
        {
            scene.road.InBusSpace(rider);
            Host.Frame(Dt);
        }
        Assert.Equal(new[] { "Hello" }, MasterAudio.playingSounds);

        // Frees one used seat and walks the rider out along that seat's leaving path.
        BusSeatPosition seat = scene.seats.GetWalkOffSeatPositionList(1)[0];
        rider.WalkToTarget(seat.getOffPath, DancePeople.WalkingState.GetOff);
        for (int i = 0; i < 600; i++)
        {
            scene.road.InBusSpace(rider);
            Host.Frame(Dt);
        }
        Assert.False(rider.inBusSpace);
        Assert.Equal(new[] { "Hello", "Bye" }, MasterAudio.playingSounds);

        // HandUp plays a greeting and the HandUp animation directly, outside the bus-space check.
        rider.HandUp();
        Assert.Equal("Hello", MasterAudio.playingSounds.Last());
        Assert.True(rider.CheckAnimatorState("HandUp"));
    }

    [Fact]
    public void WalkTimeAndDistanceAlongThePath()
    {
        DancePeople rider = StartedRider(new Vector3(4, 0, 0));
        rider.walkForwardSpeed = 2;
        Transform[] climb = { Point(0, 0, 0), Point(0, 0, 3), Point(0, 4, 3) };
        // The path length is 3 + 4 = 7, so with no end point the time is 7 / 2 = 3.5 seconds; the
        // end point adds 4 units, giving 11 / 2 = 5.5.
        Assert.Equal(5.5f, rider.CaculateWalkTime(climb, Point(0, 5, -4)), 3);
        Assert.Equal(3.5f, rider.CaculateWalkTime(climb, null), 3);

        // GetDistanceOffset gives the signed distance from the rider at x = 4: point 3 is 6 - 4 =
        // 2 ahead, while points 1 and 0 are 1 - 4 = -3 and 0 - 4 = -4 behind. A point that is not
        // on the path also gives -4.
        rider.walkPoints = new[] { Point(0, 0, 0), Point(1, 0, 0), Point(3, 0, 0), Point(6, 0, 0) };
        rider.nowPoint = 3;
        Assert.Equal(2f, rider.GetDistanceOffset(rider.walkPoints[3]), 3);
        Assert.Equal(-3f, rider.GetDistanceOffset(rider.walkPoints[1]), 3);
        Assert.Equal(-4f, rider.GetDistanceOffset(rider.walkPoints[0]), 3);
        Assert.Equal(-4f, rider.GetDistanceOffset(Point(9, 0, 0)), 3);
    }

    [Fact]
    public void DoorPointsSwitchToTheUphillWalkAndBack()
    {
        DancePeople rider = StartedRider(new Vector3(0, 0, 0));
        Transform door = Point(0, 0, 2);
        door.name = "UphillWalk";
        // The point named UphillWalk switches the walk animation to UphillWalk while the rider
        // heads on from it, and back to IdleWalk from the point after that.
        rider.WalkToTarget(new[] { Point(0, 0, 1), door, Point(0, 0, 3), Point(0, 0, 4) }, DancePeople.WalkingState.GetOn);
        RunUntil(() => rider.nowPoint == 2);
        Assert.True(rider.CheckAnimatorState("UphillWalk"));
        RunUntil(() => rider.nowPoint == 3);
        Assert.True(rider.CheckAnimatorState("IdleWalk"));
        Host.Run(10);
        Assert.False(rider.CheckAnimatorState("UphillWalk"));

        // A negative scale leaves the animator at speed 0 rather than playing backwards; a scale
        // of 2 comes through as about 2.
        rider.SpeedScale = -1;
        Assert.Equal(0, rider.danceAnimator.speed);
        rider.SpeedScale = 2;
        Assert.InRange(rider.danceAnimator.speed, 1.9f, 2.1f);
    }

    [Fact]
    public void DoorSoundsDuckTheMusicAndNeverRepeatAClip()
    {
        SoundsStmosphere sounds = BusScene.Add<SoundsStmosphere>("Sounds");
        sounds.humanSounds = sounds.gameObject.AddComponent<AudioSource>();
        sounds.humanSounds.volume = 0;
        sounds.doorOpenHumanSoundVolume = 1;
        sounds.soundVolumeLerpSpeed = 5;
        // The interval is fixed at 0.5 s at both ends, and there are three clips to choose from.
        sounds.randomGetOnSoundInterval = new Vector2(0.5f, 0.5f);
        for (int i = 0; i < 3; i++)
        {
            sounds.getOnBusSounds.Add(sounds.gameObject.AddComponent<AudioSource>());
        }
        List<AudioSource> clips = new List<AudioSource>(sounds.getOnBusSounds);
        MasterAudio.PlaylistMasterVolume = 0.8f;

        sounds.OpenBusDoor();
        // Two calls in a row start only one clip; a second clip is playing two seconds later.
        sounds.PlayRandomGetOnSounds();
        sounds.PlayRandomGetOnSounds();
        Assert.Equal(1, clips.Count(c => c.isPlaying));
        Host.Run(120);
        Assert.Equal(2, clips.Count(c => c.isPlaying));
        // With the door open, the crowd sound rises to full volume and the music is ducked from
        // 0.8 to about 0.2.
        Assert.InRange(sounds.humanSounds.volume, 0.99f, 1f);
        Assert.InRange(MasterAudio.PlaylistMasterVolume, 0.2f, 0.21f);

        // Closing the door restores the music to 0.8 and fades the crowd sound out.
        sounds.CloseBusDoor();
        Host.Run(120);
        Assert.InRange(MasterAudio.PlaylistMasterVolume, 0.79f, 0.8f);
        Assert.InRange(sounds.humanSounds.volume, 0f, 0.01f);
        sounds.OpenBusDoor();
        sounds.PlayRandomGetOnSounds();
        // A third clip starts, one that has not been played before.
        Assert.Equal(3, clips.Count(c => c.isPlaying));
        Host.Run(120);
        // Closing and reopening the door in quick succession still ends with the music back at
        // 0.8.
        sounds.CloseBusDoor();
        Host.Run(10);
        sounds.OpenBusDoor();
        Host.Run(60);
        sounds.CloseBusDoor();
        Host.Run(120);
        Assert.InRange(MasterAudio.PlaylistMasterVolume, 0.79f, 0.8f);

        // The get-off list is empty here, and playing from it records no clip as used.
        sounds.PlayRandomSoundInList(ref sounds.getOffBusSounds, ref sounds.useGetOffBusSounds);
        Assert.Empty(sounds.useGetOffBusSounds);
    }
}
