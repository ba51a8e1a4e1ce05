using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A small level built from the game's own classes, as a scene file would lay it out: ground, a
/// bus with two doors and eight seats, riders waiting at the doors, and the level HUD.
/// </summary>
public class BusScene
{
    public const int GroundLayer = 8;

    public BusSeatManager seats;
    public BusRoadInfo road;
    public List<DancePeople> riders = new List<DancePeople>();
    public CarParkGameRule rule;
    public CarParkUICtrl ui;

    public static GameObject Node(string name, Transform parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Node(name, parent, Vector3.zero).AddComponent<T>();
    }

    public static DancePeople Rider(string name, Vector3 position)
    {
        DancePeople rider = Add<Animator>(name).gameObject.AddComponent<DancePeople>();
        rider.transform.position = position;
        rider.groundLayer = 1 << GroundLayer;
        return rider;
    }

    /// <summary>
    /// Door d's path runs from outside the bus through the door to the first aisle point; its
    /// aisle runs on from there, with a seat on each side of the later points.
    /// </summary>
    public static BusScene Build(int riderCount)
    {
        BusScene scene = new BusScene();
        GameObject ground = Node("Ground", null, new Vector3(0, -0.5f, 0));
        ground.layer = GroundLayer;
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);

        GameObject bus = new GameObject("Bus");
        scene.road = bus.AddComponent<BusRoadInfo>();
        scene.road.busSpaceCenter = new Vector3(0, 1, 0);
        scene.road.busSpaceSize = new Vector3(2.6f, 2, 8);
        scene.seats = bus.AddComponent<BusSeatManager>();
        scene.seats.roadInfo = scene.road;
        scene.road.seatManager = scene.seats;

        float[] doorZ = { 2.5f, -1f };
        for (int d = 0; d < 2; d++)
        {
            Transform outside = Node("Out" + d, bus.transform, new Vector3(3, 0, doorZ[d])).transform;
            Transform door = Node("UphillWalk", bus.transform, new Vector3(1.3f, 0, doorZ[d])).transform;
            List<Transform> aisle = new List<Transform>();
            for (int p = 0; p < 3; p++)
            {
                aisle.Add(Node("Aisle" + d + p, bus.transform, new Vector3(0, 0, doorZ[d] - p)).transform);
                if (p > 0)
                {
                    foreach (float x in new[] { -0.8f, 0.8f })
                    {
                        BusSeatPosition seat = Add<BusSeatPosition>("Seat", aisle[p]);
                        seat.transform.localPosition = new Vector3(x, 0, 0);
                        Node("Seated", seat.transform, new Vector3(0, 0.4f, 0));
                    }
                }
            }
            scene.seats.getOnDoorPath.Add(Path(outside, door, aisle[0]));
            scene.seats.getOffDoorPath.Add(Path(aisle[0], door, outside));
            scene.seats.walkOnPath.Add(Path(aisle.ToArray()));
            scene.seats.walkOffPath.Add(Path(aisle[2], aisle[1], aisle[0]));
        }

        for (int i = 0; i < riderCount; i++)
        {
            DancePeople rider = Rider("Rider" + i, new Vector3(4 + i % 2, 0, doorZ[i % 2]));
            rider.doorIndex = i % 2;
            scene.riders.Add(rider);
        }

        scene.rule = Add<CarParkGameRule>("GameRule");
        scene.ui = Add<CarParkUICtrl>("HUD");
        scene.rule.uiCtrl = scene.ui;
        scene.rule.busRoadInfo = scene.road;
        scene.ui.gameRule = scene.rule;
        scene.ui.gameTimeText = Add<Text>("Clock", scene.ui.transform);
        scene.ui.passenge = Add<Text>("Passengers", scene.ui.transform);
        return scene;
    }

    static BusRoadInfo.PathInfo Path(params Transform[] points)
    {
        BusRoadInfo.PathInfo path = new BusRoadInfo.PathInfo();
        path.pathPoints.AddRange(points);
        return path;
    }

    /// <summary>
    /// Lays out the seats as the editor does.
    /// </summary>
    public void Layout()
    {
        Host.ContextMenu(seats, "GetSeatPositionArray");
        foreach (BusSeatPosition seat in seats.emptySeatPositions)
        {
            Host.ContextMenu(seat, "GetSeatedStatePosition");
        }
        Host.ContextMenu(seats, "CaculateSeatInfo");
    }

    /// <summary>
    /// Gives each rider a seat and sets them walking its get-on path, one after another.
    /// </summary>
    public List<BusSeatPosition> Board()
    {
        List<BusSeatPosition> taken = seats.GetWalkOnSeatPositionList(ref riders);
        for (int i = 0; i < taken.Count; i++)
        {
            taken[i].people = riders[i];
            riders[i].WalkToTarget(taken[i].getOnPath, DancePeople.WalkingState.GetOn, i * 0.5f);
        }
        return taken;
    }
}
