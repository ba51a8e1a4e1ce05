using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The bus's door and walk paths share this type; it also holds the bus space, a box in this
/// transform's local space that tells whether a rider is inside the bus.
/// </summary>
public class BusRoadInfo : MonoBehaviour
{
    public enum PathSortOrder
    {
        Ascending = 1,
        Descending = -1
    }

    [Serializable]
    public class PathInfo
    {
        public List<Transform> pathPoints = new List<Transform>();
    }

    public BusSeatManager seatManager;
    public Vector3 busSpaceCenter = Vector3.zero;
    public Vector3 busSpaceSize = Vector3.one;

    /// <summary>
    /// The index of the first path that holds the point, or -1.
    /// </summary>
    public static int GetDoorIndex(List<PathInfo> paths, Transform point)
    {
        for (int i = 0; i < paths.Count; i++)
        {
            if (paths[i].pathPoints.Contains(point))
            {
                return i;
            }
        }
        return -1;
    }

    public bool InBusSpace(DancePeople people)
    {
        Vector3 local = transform.InverseTransformPoint(people.transform.position) - busSpaceCenter;
        people.inBusSpace = Mathf.Abs(local.x) <= busSpaceSize.x / 2 && Mathf.Abs(local.y) <= busSpaceSize.y / 2 && Mathf.Abs(local.z) <= busSpaceSize.z / 2;
        return people.inBusSpace;
    }

    /// <summary>
    /// Seated riders over all seats, such as "3/20".
    /// </summary>
    public string PeopleInfoStr
    {
        get
        {
            int seatCount = seatManager.emptySeatPositions.Count + seatManager.usedSeatPositions.Count + seatManager.forbiddenSeatPositions.Count;
            return seatManager.usedSeatPositions.Count + "/" + seatCount;
        }
    }
}
