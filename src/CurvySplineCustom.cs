/*
 * Finds the control point of targetCurvySpline whose position is nearest to paintedPosition; Reset
 * takes the CurvySpline on the same object. CheckNearestPoint scans every point and stores the
 * winner, its distance and its transform. Ties keep the earlier point, and with no points
 * nearstPoint stays null and minDistance stays float.MaxValue.
 */
using FluffyUnderware.Curvy;
using UnityEngine;
[DisallowMultipleComponent]
public class CurvySplineCustom : MonoBehaviour
{
    public CurvySpline targetCurvySpline;
    public CurvySplineSegment nearstPoint;
    public float minDistance = 0;
    public Vector3 distanceVector3;
    public Transform temptransform;
    public Vector3 paintedPosition = new Vector3(-10000000, 0, 0);

    public void Reset()
    {
        targetCurvySpline = gameObject.GetComponent<CurvySpline>();
    }

    public void CheckNearestPoint()
    {
        minDistance = float.MaxValue;
        nearstPoint = null;
        for (int i = 0; i < targetCurvySpline.ControlPoints.Count; i++)
        {
            distanceVector3 = targetCurvySpline.ControlPoints[i].position - paintedPosition;
            if (distanceVector3.magnitude < minDistance)
            {
                minDistance = distanceVector3.magnitude;
                nearstPoint = targetCurvySpline.ControlPoints[i];
                temptransform = nearstPoint.transform;
            }
        }
    }
}
