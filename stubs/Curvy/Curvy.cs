// Stand-in for Curvy (FluffyUnderware.Curvy): a spline whose control points are its child
// objects, in order. Nothing is cached, so Refresh has nothing to rebuild.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySpline : MonoBehaviour
    {
        /// <summary>
        /// Only stored here, and nothing in this stub reads it; in Curvy a closed spline also joins
        /// its last control point back to the first.
        /// </summary>
        public bool Closed;

        public List<CurvySplineSegment> ControlPoints
        {
            get
            {
                List<CurvySplineSegment> points = new List<CurvySplineSegment>();
                for (int i = 0; i < transform.childCount; i++)
                {
                    CurvySplineSegment point = transform.GetChild(i).GetComponent<CurvySplineSegment>();
                    if (point != null)
                    {
                        points.Add(point);
                    }
                }
                return points;
            }
        }

        public int ControlPointCount { get { return ControlPoints.Count; } }

        public CurvySplineSegment FirstVisibleControlPoint
        {
            get { return ControlPointCount > 0 ? ControlPoints[0] : null; }
        }

        public CurvySplineSegment LastVisibleControlPoint
        {
            get { return ControlPointCount > 0 ? ControlPoints[ControlPointCount - 1] : null; }
        }

        /// <summary>Adds control points at the end, at positions local to the spline.</summary>
        public CurvySplineSegment[] Add(params Vector3[] localPositions)
        {
            List<CurvySplineSegment> added = new List<CurvySplineSegment>();
            foreach (Vector3 p in localPositions)
            {
                CurvySplineSegment point = NewPoint(transform.childCount);
                point.position = transform.TransformPoint(p);
                added.Add(point);
            }
            return added.ToArray();
        }

        /// <summary>Adds a control point before the given one; null puts it before the first.</summary>
        public CurvySplineSegment InsertBefore(CurvySplineSegment controlPoint)
        {
            int index = controlPoint == null ? 0 : controlPoint.transform.GetSiblingIndex();
            CurvySplineSegment point = NewPoint(index);
            point.position = controlPoint == null ? transform.position : controlPoint.position;
            return point;
        }

        CurvySplineSegment NewPoint(int index)
        {
            GameObject go = new GameObject("CP");
            go.transform.parent = transform;
            transform.children.Remove(go.transform);
            transform.children.Insert(index, go.transform);
            return go.AddComponent<CurvySplineSegment>();
        }

        public void Refresh() { }
        public void RefreshImmediately(bool controlPoints, bool segments, bool skipIfNotDirty) { }
    }

    public class CurvySplineSegment : MonoBehaviour
    {
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Vector3 Position { get { return transform.position; } }
    }
}
