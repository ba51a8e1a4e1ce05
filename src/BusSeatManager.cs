/*
 * Assigns bus seats to passengers and builds the point routes they walk to board and leave. Each
 * seat sits in one of three lists (empty, used, forbidden), and the code moves seats between them
 * rather than copying. CaculateSeatInfo has to run after GetSeatPositionArray and before any seat
 * selection, because it stores on each empty seat the walk path, door, row and route that the
 * selection and sorting code reads. GetWalkOnSeatPositionList spreads people over the get-on doors
 * by seat capacity and takes seats through GetSeatPositionList, which moves the chosen seats from
 * empty to used. GetWalkOffSeatPositionList moves seats back, and Update eases each arriving
 * occupant onto its seat every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;
using System;

public class BusSeatManager : MonoBehaviour
{
    /// <summary>
    /// Provides InBusSpace for the seating blend in Update, and the local frame whose z axis orders
    /// people in PeopleDoorIndexCompare.
    /// </summary>
    public BusRoadInfo roadInfo;
    /// <summary>
    /// SortWalkOrder casts these two values to int and multiplies the row difference by them, so
    /// each one decides whether lower or higher rowIndex comes first when boarding or when leaving.
    /// </summary>
    public BusRoadInfo.PathSortOrder getOnPathSortOrder = BusRoadInfo.PathSortOrder.Ascending;
    public BusRoadInfo.PathSortOrder getOffPathSortOrder = BusRoadInfo.PathSortOrder.Descending;
    /// <summary>
    /// GetSeatPositionList moves seats between empty and used, ForbiddenLastSeats moves empty ones
    /// to forbidden, and a get-on request returns all forbidden seats to empty when empty alone is
    /// too short.
    /// </summary>
    public List<BusSeatPosition> emptySeatPositions = new List<BusSeatPosition>();
    public List<BusSeatPosition> usedSeatPositions = new List<BusSeatPosition>();
    public List<BusSeatPosition> forbiddenSeatPositions = new List<BusSeatPosition>();

    /// <summary>
    /// Indexed by door. A seat's get-on route starts with the points of
    /// getOnDoorPath[getOnDoorIndex], and its get-off route ends with those of
    /// getOffDoorPath[getOffDoorIndex].
    /// </summary>
    public List<BusRoadInfo.PathInfo> getOnDoorPath = new List<BusRoadInfo.PathInfo>();
    public List<BusRoadInfo.PathInfo> getOffDoorPath = new List<BusRoadInfo.PathInfo>();
    /// <summary>
    /// Walk paths hold the points that seats are parented under. GetRowIndex numbers seats by
    /// walkOnPath point order, counted across all paths as one sequence.
    /// </summary>
    public List<BusRoadInfo.PathInfo> walkOnPath = new List<BusRoadInfo.PathInfo>();
    public List<BusRoadInfo.PathInfo> walkOffPath = new List<BusRoadInfo.PathInfo>();

    /// <summary>
    /// Used as Lerp factors multiplied by Time.deltaTime, so larger values close the gap to the
    /// seat faster.
    /// </summary>
    public float seatedStatePositionlerpSpeed = 3;
    public float seatedStateRotationlerpSpeed = 3;

    /// <summary>
    /// Working state of GetWalkOnSeatPositionList, all indexed by get-on door and rebuilt on every
    /// call.
    /// </summary>
    List<int> doorIndexCountList = new List<int>();
    List<int> limit = new List<int>();
    List<int> stillNeed = new List<int>();
    List<int> resolveDoorIndex = new List<int>();

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < usedSeatPositions.Count; i++)
        {
            // Only occupants in the Arriving state are moved here.
            if (usedSeatPositions[i].people != null && usedSeatPositions[i].people.walkingState == DancePeople.WalkingState.Arriving)
            {
                Transform targetSeatedPoint = usedSeatPositions[i].transform;
                // Until roadInfo reports the person inside the bus, they are pulled toward the
                // seat transform itself; after that, toward its seatedStatePotiion child.
                if (roadInfo.InBusSpace(usedSeatPositions[i].people))
                {
                    targetSeatedPoint = usedSeatPositions[i].seatedStatePotiion;
                }
                // Each frame covers speed × deltaTime of the remaining gap, e.g. 3 × 0.02 = 6%, so
                // the approach slows as it closes in and depends on frame time.
                usedSeatPositions[i].people.transform.position = Vector3.Lerp(usedSeatPositions[i].people.transform.position, targetSeatedPoint.position, seatedStatePositionlerpSpeed * Time.deltaTime);
                usedSeatPositions[i].people.transform.rotation = Quaternion.Lerp(usedSeatPositions[i].people.transform.rotation, targetSeatedPoint.rotation, seatedStateRotationlerpSpeed * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Moves seats from index (int)(Count × valuePercent) onward from empty to forbidden. For
    /// example, 10 seats at 0.7 keep seats 0–6 and forbid 7, 8 and 9; a value of 1 or more forbids
    /// nothing, and 0 or less forbids all.
    /// </summary>
    public void ForbiddenLastSeats(float valuePercent)
    {
        var finalIndex = (int)(emptySeatPositions.Count * valuePercent);

        for (int i = 0; i < emptySeatPositions.Count; i++)
        {
            BusSeatPosition curretnSeatPosition = emptySeatPositions[i];
            if (i >= finalIndex)
            {
                forbiddenSeatPositions.Add(curretnSeatPosition);
                emptySeatPositions.Remove(curretnSeatPosition);
                // Removing a seat shifts the next seat into slot i, so i is stepped back to visit
                // it.
                i--;
            }
        }
    }

    [ContextMenu("GetSeatPositionArray")]
    public void GetSeatPositionArray()
    {
        // Resets all three lists and treats every BusSeatPosition found on this object or its
        // active children as empty.
        emptySeatPositions.Clear();
        usedSeatPositions.Clear();
        forbiddenSeatPositions.Clear();
        emptySeatPositions.AddRange(gameObject.GetComponentsInChildren<BusSeatPosition>());
    }

    [ContextMenu("CaculateSeatInfo")]
    public void CaculateSeatInfo()
    {
        // Strips null points from every path before indices and routes are computed from them.
        ClearNullItem<BusRoadInfo.PathInfo>(ref getOnDoorPath);
        ClearNullItem<BusRoadInfo.PathInfo>(ref getOffDoorPath);
        ClearNullItem<BusRoadInfo.PathInfo>(ref walkOnPath);
        ClearNullItem<BusRoadInfo.PathInfo>(ref walkOffPath);

        // Only seats in the empty list get fresh data below; used and forbidden seats keep what
        // they had.
        ExtensityMethod.ClearNullItem<BusSeatPosition>(ref emptySeatPositions);
        ExtensityMethod.ClearNullItem<BusSeatPosition>(ref usedSeatPositions);

        for (int i = 0; i < emptySeatPositions.Count; i++)
        {
            BusSeatPosition seatPosition = emptySeatPositions[i];

            // A seat's parent must be a point of both a walk-on and a walk-off path. Otherwise
            // GetWalkPathIndex returns -1 and the list indexing below throws.
            seatPosition.targetWalkPoint = seatPosition.transform.parent;
            seatPosition.getOnPathIndex = GetWalkPathIndex(walkOnPath, seatPosition.targetWalkPoint);
            // The boarding door comes from the first point of the seat's walk-on path, and the
            // leaving door from the last point of its walk-off path.
            seatPosition.getOnDoorIndex = GetDoorIndex(true, walkOnPath[seatPosition.getOnPathIndex].pathPoints[0]);
            seatPosition.getOffPathIndex = GetWalkPathIndex(walkOffPath, seatPosition.targetWalkPoint);
            seatPosition.getOffDoorIndex = GetDoorIndex(false, walkOffPath[seatPosition.getOffPathIndex].pathPoints[walkOffPath[seatPosition.getOffPathIndex].pathPoints.Count - 1]);

            // Indices and targetWalkPoint must be set before the row and the routes, since
            // GetRowIndex and GetSeatPath read them.
            seatPosition.rowIndex = GetRowIndex(seatPosition);
            // Gives names such as "Seat 4_2": row 4, and sibling index 2 under the walk point.
            seatPosition.name = "Seat " + seatPosition.rowIndex + "_" + seatPosition.transform.GetSiblingIndex();

            seatPosition.getOffPath = GetSeatPath(seatPosition, false);
            seatPosition.getOnPath = GetSeatPath(seatPosition, true);
        }
    }

    /// <summary>
    /// Removes null points inside each path's pathPoints; null PathInfo entries in the list itself
    /// stay.
    /// </summary>
    public void ClearNullItem<T>(ref List<T> list) where T : BusRoadInfo.PathInfo
    {
        for (int i = 0; i < list.Count; i++)
        {
            ExtensityMethod.ClearNullItem<Transform>(ref list[i].pathPoints);
        }
    }

    /// <summary>
    /// Returns the position of the seat's walk point when the points of all walk-on paths are
    /// counted in order as one sequence. For example, paths of 3 and 4 points with the seat on the
    /// second point of the second path give 3 + 1 = 4. There is no break, so a point that appears
    /// twice takes its later position; a null seat or a point not found gives -1.
    /// </summary>
    public int GetRowIndex(BusSeatPosition seatPosition)
    {
        int result = -1;
        if (seatPosition != null)
        {
            int pointIndex = 0;
            for (int walkPathIndex = 0; walkPathIndex < walkOnPath.Count; walkPathIndex++)
            {
                for (int walkPointIndex = 0; walkPointIndex < walkOnPath[walkPathIndex].pathPoints.Count; walkPointIndex++)
                {
                    if (walkOnPath[walkPathIndex].pathPoints[walkPointIndex] == seatPosition.targetWalkPoint)
                    {
                        result = pointIndex;
                    }
                    pointIndex++;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Builds a seat's ordered route. Boarding gives the door path, then walk-on points from the
    /// start up to and including the seat's walk point, then the seat; walk points A, B, C, D with
    /// the seat on C give door points, A, B, C, seat. Leaving gives walk-off points from the seat's
    /// walk point to the end, then the door path, with no seat transform at the start.
    /// </summary>
    List<Transform> GetSeatPath(BusSeatPosition seatPosiiton, bool getOnFlag)
    {
        List<Transform> resultPointList = new List<Transform>();
        if (getOnFlag)
        {
            resultPointList.AddRange(getOnDoorPath[seatPosiiton.getOnDoorIndex].pathPoints);
            List<Transform> targetWalkPointList = walkOnPath[seatPosiiton.getOnPathIndex].pathPoints;
            // If the point is missing, IndexOf gives -1 and no walk points are added.
            int targetPoint = targetWalkPointList.IndexOf(seatPosiiton.targetWalkPoint);
            for (int i = 0; i < targetWalkPointList.Count; i++)
            {
                if (i <= targetPoint)
                {
                    resultPointList.Add(targetWalkPointList[i]);
                }
            }
            resultPointList.Add(seatPosiiton.transform);
        }
        else
        {
            List<Transform> targetWalkPointList = walkOffPath[seatPosiiton.getOffPathIndex].pathPoints;
            // A -1 here would add the whole walk-off path.
            int targetPoint = targetWalkPointList.IndexOf(seatPosiiton.targetWalkPoint);
            for (int i = 0; i < targetWalkPointList.Count; i++)
            {
                if (i >= targetPoint)
                {
                    resultPointList.Add(targetWalkPointList[i]);
                }
            }
            resultPointList.AddRange(getOffDoorPath[seatPosiiton.getOffDoorIndex].pathPoints);
        }

        return resultPointList;
    }

    /// <summary>
    /// Returns the first path whose points contain the given transform, or -1.
    /// </summary>
    public int GetWalkPathIndex(List<BusRoadInfo.PathInfo> walkPathList, Transform walkPathPoint)
    {
        int walkPathIndex = -1;
        for (int i = 0; i < walkPathList.Count; i++)
        {
            if (walkPathList[i].pathPoints.Contains(walkPathPoint))
            {
                walkPathIndex = i;
                break;
            }
        }

        return walkPathIndex;
    }

    /// <summary>
    /// Decides which get-on door each person uses and takes that many seats per door. A door's
    /// capacity is its count of empty plus forbidden seats. People are first counted against their
    /// own door, and the overflow is then poured into doors with spare room, scanning from door 0.
    /// For example, capacities [2, 5] with four people at door 0 give counts [2, 0] and a need of
    /// 2, which door 1 absorbs, ending at [2, 2].
    /// </summary>
    public List<BusSeatPosition> GetWalkOnSeatPositionList(ref List<DancePeople> peopleList)
    {
        doorIndexCountList = new List<int>();
        limit = CaculateDoorIndexEmmptySeatCount();
        stillNeed = new List<int>();
        resolveDoorIndex = new List<int>();

        // sort peolpe list by door index and and then sort by position , if the position is behind < - 1 , if the position is near > 1
        peopleList.Sort(delegate (DancePeople a, DancePeople b)
        {
            return PeopleDoorIndexCompare(a, b);
        });

        // add door default count to need list
        for (int i = 0; i < getOnDoorPath.Count; i++)
        {
            doorIndexCountList.Add(0);
            stillNeed.Add(0);
        }
        for (int i = 0; i < peopleList.Count; i++)
        {
            // Each person's doorIndex must be a valid get-on door, since it indexes these lists
            // directly.
            if (doorIndexCountList[peopleList[i].doorIndex] < limit[peopleList[i].doorIndex])
            {
                doorIndexCountList[peopleList[i].doorIndex]++;
            }
            else
            {
                stillNeed[peopleList[i].doorIndex]++;
            }
        }

        // If all doors together have less room than there are people, some need stays unmet and
        // the counts sum to fewer than peopleList.Count.
        for (int i = 0; i < stillNeed.Count; i++)
        {
            if (stillNeed[i] != 0)
            {
                for (int j = 0; j < doorIndexCountList.Count; j++)
                {
                    if (stillNeed[i] > 0 && doorIndexCountList[j] < limit[j])
                    {
                        doorIndexCountList[j] += stillNeed[i];
                        if (doorIndexCountList[j] > limit[j])
                        {
                            stillNeed[i] = doorIndexCountList[j] - limit[j];
                            doorIndexCountList[j] = limit[j];
                        }
                        else
                        {
                            stillNeed[i] = 0;
                            break;
                        }
                    }
                }
            }
        }

        // start resolve look up outside doorindex for every people from the SeatPositionList match the people list 
        for (int i = 0; i < doorIndexCountList.Count; i++)
        {
            // Flattens the counts into one door per person, e.g. [2, 2] becomes 0, 0, 1, 1.
            // Because people are sorted by door, the ones reassigned are those ordered last within
            // an overfull door.
            for (int j = 0; j < doorIndexCountList[i]; j++)
            {
                resolveDoorIndex.Add(i);
            }
        }

        // With too few seats overall, resolveDoorIndex is shorter than peopleList and this
        // indexing throws.
        for (int i = 0; i < peopleList.Count; i++)
        {
            peopleList[i].doorIndex = resolveDoorIndex[i];
        }

        // Re-sorts so the list runs door by door under the new assignments, matching the order in
        // which seats are gathered below.
        peopleList.Sort(delegate (DancePeople a, DancePeople b)
        {
            return PeopleDoorIndexCompare(a, b);
        });

        List<BusSeatPosition> resultList = new List<BusSeatPosition>();

        for (int i = 0; i < doorIndexCountList.Count; i++)
        {
            if (doorIndexCountList[i] > 0)
            {
                // GetSeatPositionList may add seats of the next door when this door runs short.
                resultList.AddRange(GetSeatPositionList(true, doorIndexCountList[i], i));
            }
        }

        for (int i = 0; i < peopleList.Count; i++)
        {
            // Person i is paired with seat i, so the person's door is overwritten with the seat's
            // actual door in case the seat came from another door.
            peopleList[i].doorIndex = resultList[i].getOnDoorIndex;
        }

        return resultList;
    }

    /// <summary>
    /// Orders people by doorIndex, then by position along roadInfo's local z axis, with smaller z
    /// first.
    /// </summary>
    int PeopleDoorIndexCompare(DancePeople a, DancePeople b)
    {
        int result = 0;
        if (result == 0 && a.doorIndex != b.doorIndex)
        {
            result = a.doorIndex - b.doorIndex;
        }
        if (result == 0)
        {
            result = Math.Sign(roadInfo.transform.InverseTransformPoint(a.transform.position).z - roadInfo.transform.InverseTransformPoint(b.transform.position).z);
        }

        return result;
    }

    /// <summary>
    /// Counts, per get-on door, the seats that can still be boarded; forbidden seats count because
    /// GetSeatPositionList may release them. For example, empty seats on doors 0, 0 and 1 plus a
    /// forbidden seat on door 1 give [2, 2].
    /// </summary>
    public List<int> CaculateDoorIndexEmmptySeatCount()
    {
        List<int> result = new List<int>();
        for (int i = 0; i < getOnDoorPath.Count; i++)
        {
            result.Add(0);
        }
        for (int i = 0; i < emptySeatPositions.Count; i++)
        {
            result[emptySeatPositions[i].getOnDoorIndex]++;
        }
        for (int i = 0; i < forbiddenSeatPositions.Count; i++)
        {
            result[forbiddenSeatPositions[i].getOnDoorIndex]++;
        }
        return result;
    }

    /// <summary>
    /// Moves count random seats from used back to empty, with no door filter, sorted in get-off
    /// order; a negative count takes them all.
    /// </summary>
    public List<BusSeatPosition> GetWalkOffSeatPositionList(int count)
    {
        return GetSeatPositionList(false, count);
    }

    /// <summary>
    /// Picks count seats at random from the source list (empty when boarding, used when leaving),
    /// moves each to the other list and returns them in walk order. A doorIndex other than -1
    /// restricts the pick to seats of that get-on or get-off door, depending on the flag.
    /// </summary>
    public List<BusSeatPosition> GetSeatPositionList(bool getOnFlag, int count, int doorIndex = -1)
    {
        if (getOnFlag)
        {
            // Forbidden seats are released only when the empty seats are too few but empty and
            // forbidden together meet the request.
            if (emptySeatPositions.Count < count && emptySeatPositions.Count + forbiddenSeatPositions.Count >= count)
            {
                emptySeatPositions.AddRange(forbiddenSeatPositions);
                forbiddenSeatPositions.Clear();
            }
        }
        print("Get Seat Position List  Get On Flag " + getOnFlag + " Count :" + count + " --> Target Door Index" + doorIndex);
        List<BusSeatPosition> selectedSeatPotision = getOnFlag ? emptySeatPositions : usedSeatPositions;
        List<BusSeatPosition> tempList = new List<BusSeatPosition>();
        tempList.AddRange(selectedSeatPotision);

        // The clamp uses the whole source list before the door filter, so a door with fewer
        // matches leaves a shortfall for the spill-over below.
        if (count < 0 || count > tempList.Count)
        {
            count = tempList.Count;
        }

        if (doorIndex != -1)
        {
            for (int index = 0; index < tempList.Count; index++)
            {
                if (doorIndex != (getOnFlag ? tempList[index].getOnDoorIndex : tempList[index].getOffDoorIndex))
                {
                    // Stepping index back keeps the element shifted into this slot from being
                    // skipped.
                    tempList.RemoveAt(index);
                    index--;
                }
            }
        }

        List<BusSeatPosition> targetSeatPositionList = getOnFlag ? usedSeatPositions : emptySeatPositions;
        List<BusSeatPosition> resultList = new List<BusSeatPosition>();

        print("Match Door Index Count " + tempList.Count + " --> Get On Flag " + getOnFlag + " Count :" + count + " --> Target Door Index" + doorIndex);

        BusSeatPosition tempSeatedPosition = null;
        for (int getIndex = 0; getIndex < count; getIndex++)
        {
            if (tempList.Count > 0)
            {
                // Integer Random.Range excludes its maximum, so this yields 0 to n×100−1, and the
                // modulo maps each of the n slots to exactly 100 of those values.
                tempSeatedPosition = tempList[UnityEngine.Random.Range(0, tempList.Count * 100) % tempList.Count];
                resultList.Add(tempSeatedPosition);
                tempList.Remove(tempSeatedPosition);
                // The seat leaves the source list at once, so later calls cannot hand it out
                // again.
                selectedSeatPotision.Remove(tempSeatedPosition);
                targetSeatPositionList.Add(tempSeatedPosition);

            }
        }
        // If this door is short and the seats still free cover the shortfall, the remaining count
        // is requested from the next door index; the last door goes on to the first.
        if (resultList.Count < count && doorIndex != -1 && selectedSeatPotision.Count >= count - resultList.Count)
        {
            resultList.AddRange(GetSeatPositionList(getOnFlag, count - resultList.Count, (doorIndex + 1) % getOnDoorPath.Count));
        }

        // The combined list, including seats from the spill-over call, is sorted again as a whole.
        SortWalkOrder(ref resultList, getOnFlag);

        return resultList;
    }

    /// <summary>
    /// Sorts by rowIndex, in the direction set by the path sort order, and within a row by |local
    /// x|, the sideways distance from the parent walk point. Boarding puts larger distances first
    /// and leaving puts smaller ones first. For example, a at x −0.8 and b at 0.3 compare as 1,
    /// which boarding flips to −1, so a comes first.
    /// </summary>
    public void SortWalkOrder(ref List<BusSeatPosition> seatList, bool getOnFlag)
    {
        BusRoadInfo.PathSortOrder targetPathSortOrder = getOnFlag ? getOnPathSortOrder : getOffPathSortOrder;
        int rowCompareSign = (int)targetPathSortOrder;
        int columnCompareSign = getOnFlag ? -1 : 1;
        seatList.Sort(delegate (BusSeatPosition a, BusSeatPosition b)
        {
            return a.rowIndex != b.rowIndex ? 
            (rowCompareSign * (a.rowIndex - b.rowIndex)) : (columnCompareSign * SeatColumnPriorityCompare(a, b));
        });
    }

    /// <summary>
    /// Returns the sign of the difference in absolute local x: -1, 0 or 1.
    /// </summary>
    public int SeatColumnPriorityCompare(BusSeatPosition a, BusSeatPosition b)
    {
        int result = 0;
        if (result == 0)
        {
            result = Math.Sign(Mathf.Abs(a.transform.localPosition.x) - Mathf.Abs(b.transform.localPosition.x));
        }
        return result;
    }

    /// <summary>
    /// Looks up the door in the get-on or get-off door path list through BusRoadInfo.GetDoorIndex.
    /// </summary>
    public int GetDoorIndex(bool getInFlag, Transform targetPoint)
    {
        return BusRoadInfo.GetDoorIndex(getInFlag ? getOnDoorPath : getOffDoorPath, targetPoint);
    }
}
