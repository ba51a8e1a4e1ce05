/*
 * Joins CurvySpline paths whose ends lie within connectMaxOffset of each other into single
 * splines. ConnectCurvySplines asks SearchConnectableSpline for a partner for each spline in
 * sourceSplineList, copies one spline's control points into the other with AddConnectSpline, and
 * destroys the absorbed spline's GameObject. The connect type chooses which ends are compared:
 * last to first, first to first, or last to last. Reset fills the list from this object and its
 * active children.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;
using FluffyUnderware.Curvy;

public enum CurvySplineConnectorType
{
    LastConnectFirst = 0,
    FirstConnectFirst,
    LastConnectLast
}

public class CurvySplineConnector : MonoBehaviour
{
    public CurvySplineConnectorType targetConnectType = CurvySplineConnectorType.LastConnectFirst;
    public float connectMaxOffset = 0.5f;
    /// <summary>
    /// When set, only horizontal distance counts, because y is zeroed before comparing with
    /// connectMaxOffset.
    /// </summary>
    public bool ignoreHeighOffset = true;
    /// <summary>
    /// Passed as ignoreFirstPoint, so the added spline's point at the joint is dropped instead of
    /// duplicated.
    /// </summary>
    public bool combineTheTwoConnectPointToOnePoint = true;
    public List<CurvySpline> sourceSplineList = new List<CurvySpline>();
    public List<CurvySpline> resultSplineList = new List<CurvySpline>();

    public void Reset()
    {
        sourceSplineList.AddRange(gameObject.GetComponentsInChildren<CurvySpline>());
    }

    [ContextMenu("ConnectCurvySplines")]
    public void ConnectCurvySplines()
    {
        for (int i = 0; i < sourceSplineList.Count; i++)
        {
            if (sourceSplineList[i] == null)
            {
                continue;
            }
            CurvySpline spline = SearchConnectableSpline(sourceSplineList[i], sourceSplineList, targetConnectType);
            CurvySpline topSpline = sourceSplineList[i];

            if (spline != null)
            {
                // For LastConnectFirst, the current spline always receives the other, which keeps
                // its direction. For the other types, the spline with at least as many control
                // points receives the one with fewer.
                if (topSpline.ControlPoints.Count >= spline.ControlPoints.Count || targetConnectType == CurvySplineConnectorType.LastConnectFirst)
                {
                    AddConnectSpline(ref topSpline, ref spline, combineTheTwoConnectPointToOnePoint, targetConnectType);
                    spline.gameObject.DestroyObject();
                }
                else
                {
                    AddConnectSpline(ref spline, ref topSpline, combineTheTwoConnectPointToOnePoint, targetConnectType);
                    topSpline.gameObject.DestroyObject();
                }
                // Retries the same index so the grown spline can pick up another neighbour.
                i--;
            }
        }
        // Drops null entries left in the list.
        ExtensityMethod.ClearNullItem<CurvySpline>(ref sourceSplineList);
    }

    /// <summary>
    /// Appends additionConnectSpline's control points to target at the end chosen by connectType.
    /// ignoreFirstPoint skips the added spline's point that touches the joint: its first point, or
    /// its last point for LastConnectLast.
    /// </summary>
    public void AddConnectSpline(ref CurvySpline target, ref CurvySpline additionConnectSpline, bool ignoreFirstPoint, CurvySplineConnectorType connectType = CurvySplineConnectorType.LastConnectFirst)
    {
        if (additionConnectSpline == null)
        {
            return;
        }
        List<Vector3> addPointList = new List<Vector3>();
        if (connectType == CurvySplineConnectorType.LastConnectFirst)
        {
            for (int i = 0; i < additionConnectSpline.ControlPointCount; i++)
            {
                if (ignoreFirstPoint && i == 0)
                {
                    continue;
                }
                // Points are converted to target's local space before Add. For example, O0, O1, O2
                // with O0 at target's end append O1, then O2.
                addPointList.Add(target.transform.InverseTransformPoint(additionConnectSpline.ControlPoints[i].position));
            }
            target.Add(addPointList.ToArray());
        }

        if (connectType == CurvySplineConnectorType.FirstConnectFirst)
        {
            for (int i = 0; i < additionConnectSpline.ControlPointCount; i++)
            {
                if (ignoreFirstPoint && i == 0)
                {
                    continue;
                }
                addPointList.Add(additionConnectSpline.ControlPoints[i].position);
                // Each remaining point becomes a new control point from InsertBefore(null), placed
                // at the other spline's position; Refresh afterwards updates the spline.
                CurvySplineSegment insertedPoint = target.InsertBefore(null);
                insertedPoint.position = additionConnectSpline.ControlPoints[i].position;
            }
            target.Refresh();
        }

        if (connectType == CurvySplineConnectorType.LastConnectLast)
        {
            // Walks the other spline backwards, so its points are appended in reverse: O0, O1, O2
            // with O2 at target's end append O1, then O0.
            for (int i = additionConnectSpline.ControlPointCount - 1; i >= 0; i--)
            {
                if (ignoreFirstPoint && i == additionConnectSpline.ControlPointCount - 1)
                {
                    continue;
                }
                addPointList.Add(target.transform.InverseTransformPoint(additionConnectSpline.ControlPoints[i].position));
            }
            target.Add(addPointList.ToArray());
        }
    }

    /// <summary>
    /// Returns the first spline in searchList, skipping nulls and target, whose matching end lies
    /// closer than connectMaxOffset to target's connecting end, or null if none does. For example,
    /// with offset 0.5 and ignoreHeighOffset set, a gap of (0.3, 2, 0.3) measures about 0.42 and
    /// matches.
    /// </summary>
    public CurvySpline SearchConnectableSpline(CurvySpline target, List<CurvySpline> searchList, CurvySplineConnectorType connectType = CurvySplineConnectorType.LastConnectFirst)
    {
        CurvySpline resultSpline = null;
        // Splines are refreshed before their first or last visible control points are read.
        target.RefreshImmediately(true, true, false);
        Vector3 distanceVector3 = Vector3.zero;
        Transform connectPoint = target.LastVisibleControlPoint.transform;

        //if a is end connect to b start : return
        if (connectType == CurvySplineConnectorType.LastConnectFirst)
        {
            for (int i = 0; i < searchList.Count; i++)
            {
                if (searchList[i] == null || searchList[i] == target)
                {
                    continue;
                }
                searchList[i].RefreshImmediately(true, true, false);
                distanceVector3 = connectPoint.position - searchList[i].FirstVisibleControlPoint.transform.position;
                if (ignoreHeighOffset)
                {
                    distanceVector3.y = 0;
                }
                if (distanceVector3.magnitude < connectMaxOffset)
                {
                    resultSpline = searchList[i];
                    Debug.Log("Connect : " + target.name + " --> " + searchList[i].name);
                    break;
                }
            }
        }

        //if a is end connect to b end : return
        if (connectType == CurvySplineConnectorType.LastConnectLast)
        {
            connectPoint = target.LastVisibleControlPoint.transform;
            for (int i = 0; i < searchList.Count; i++)
            {
                if (searchList[i] == null || searchList[i] == target)
                {
                    continue;
                }
                searchList[i].RefreshImmediately(true, true, false);
                distanceVector3 = connectPoint.position - searchList[i].LastVisibleControlPoint.transform.position;
                if (ignoreHeighOffset)
                {
                    distanceVector3.y = 0;
                }
                if (distanceVector3.magnitude < connectMaxOffset)
                {
                    resultSpline = searchList[i];
                    Debug.Log("Connect : " + target.name + " --> " + searchList[i].name);
                    break;
                }
            }
        }

        //if a is start connect to b start : return
        if (connectType == CurvySplineConnectorType.FirstConnectFirst)
        {
            // Only this type measures from target's first point; the other two use its last.
            connectPoint = target.FirstVisibleControlPoint.transform;
            for (int i = 0; i < searchList.Count; i++)
            {
                if (searchList[i] == null || searchList[i] == target)
                {
                    continue;
                }
                searchList[i].RefreshImmediately(true, true, false);
                distanceVector3 = connectPoint.position - searchList[i].FirstVisibleControlPoint.transform.position;
                if (ignoreHeighOffset)
                {
                    distanceVector3.y = 0;
                }
                if (distanceVector3.magnitude < connectMaxOffset)
                {
                    resultSpline = searchList[i];
                    Debug.Log("Connect : " + target.name + " --> " + searchList[i].name);
                    break;
                }
            }
        }

        return resultSpline;
    }

}
