/*
 * Builds a vertical strip mesh, a fence, along the control points of targetCurvySpline. Each
 * control point gives a bottom vertex at the point and a top vertex fenceHeight along the spline
 * transform's up axis, and a closed spline repeats the first pair at the end. Neighbouring pairs
 * are joined by two triangles per gap, wound one way for the front face, the other way for the
 * back face, or both ways. The finished mesh goes to SetMesh before the base UpdateMesh runs.
 */
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;
using ExtensityMethodLibrary;
public class CurvySplineFenceMaker : CurvySplineMeshMaker
{
    public float fenceHeight = 1f;

    [ContextMenu("UpdateMesh")]
    public override void UpdateMesh()
    {
        CurvySplineCheck();
        if (targetMeshFilter == null || targetCurvySpline == null)
        {
            return;
        }
        targetCurvySpline.Refresh();
        // At least two control points are needed to form one fence section.
        if (targetCurvySpline.ControlPointCount < 2)
        {
            Debug.LogError("Point Count Limit Large Than 1");
            return;
        }
        int targetSplinePointCount = targetCurvySpline.ControlPointCount;
        // A closed spline gets one extra vertex pair that wraps to point 0 through index %
        // targetSplinePointCount, forming the closing section; 3 points give 6 vertices open and 8
        // closed.
        int splineCloseStateCountOffset = targetCurvySpline.Closed ? 1 : 0;

        Mesh resultMesh = new Mesh();
        Vector3[] vertices = new Vector3[(targetCurvySpline.ControlPointCount + splineCloseStateCountOffset) * 2];
        Vector2[] uvs = new Vector2[vertices.Length];
        Vector4[] tangents = new Vector4[vertices.Length];
        // Every vertex gets the same constant tangent and upward normal.
        Vector4 simpleTangent = new Vector4(1, 0, 0, 1);
        Vector3[] normals = new Vector3[vertices.Length];
        Vector3 simpleNormal = new Vector3(0, 1, 0);

        Vector3 tempDistanceOffset = Vector2.zero; ;
        float xOffsetTemp = 0;

        for (int i = 0; i < vertices.Length; i++)
        {
            // Even i is the bottom vertex of point i / 2; odd i is its top vertex.
            int index = i / 2;
            if (i % 2 == 0)
            {
                vertices[i] = targetCurvySpline.transform.InverseTransformPoint(targetCurvySpline.ControlPoints[index % targetSplinePointCount].Position);
            }
            else
            {
                vertices[i] = targetCurvySpline.transform.InverseTransformPoint(targetCurvySpline.ControlPoints[index % targetSplinePointCount].Position) + targetCurvySpline.transform.up * fenceHeight;
            }

            //Caculate X and Y offset
            if (i == 0)
            {
                tempDistanceOffset = Vector3.zero;
            }
            else
            {
                // Within a pair this is the rise to the top; between pairs it is the step from the
                // last top vertex to the next bottom vertex.
                tempDistanceOffset = vertices[i] - vertices[i - 1];
            }

            if (i % 2 == 0)
            {
                uvs[i].y = 0 + textureUVOffset.y;
            }
            else
            {
                // The top v is the height difference in texture units plus the offset; the bottom
                // v is just the offset.
                uvs[i].y = tempDistanceOffset.y / textureUnitSize.y + textureUVOffset.y;
            }

            // Dropping y leaves horizontal distance, so u grows with distance along the fence. For
            // example, points 2 apart with textureUnitSize.x of 1 add 2 to u per pair, while the
            // step within a pair adds nothing when up has no horizontal part.
            tempDistanceOffset.y = 0;
            xOffsetTemp += tempDistanceOffset.magnitude / textureUnitSize.x;
            uvs[i].x = xOffsetTemp + textureUVOffset.x;
            tangents[i] = simpleTangent;
            normals[i] = simpleNormal;
        }

        List<int> triangles = new List<int>();
        List<Vector3> normalList = new List<Vector3>();

        //show fence front side
        if ((normalDirection & NormalDirection.Front) != NormalDirection.None)
        {
            // One quad per gap between consecutive pairs, made of triangles (2k, 2k+1, 2k+3) and
            // (2k, 2k+3, 2k+2) for gap k. For example, 3 points on an open spline give 2 gaps, 4
            // triangles and 12 indices.
            int[] tirangleArray0 = new int[(targetCurvySpline.ControlPointCount - 1 + splineCloseStateCountOffset) * 2 * 3];
            for (int i = 0; i < (targetCurvySpline.ControlPointCount - 1 + splineCloseStateCountOffset) * 2; i++)
            {
                int index = i / 2;
                if (i % 2 == 0)
                {
                    tirangleArray0[i * 3 + 0] = index * 2 + 0;
                    tirangleArray0[i * 3 + 1] = index * 2 + 1;
                    tirangleArray0[i * 3 + 2] = index * 2 + 3;
                }
                else
                {
                    tirangleArray0[i * 3 + 0] = index * 2 + 0;
                    tirangleArray0[i * 3 + 1] = index * 2 + 3;
                    tirangleArray0[i * 3 + 2] = index * 2 + 2;
                }
            }
            triangles.AddRange(tirangleArray0);
        }
        //show fence back size
        if ((normalDirection & NormalDirection.Back) != NormalDirection.None)
        {
            // Uses the same triangles with the last two indices swapped, which reverses the
            // winding so the strip shows from the other side.
            int[] tirangleArray1 = new int[(targetCurvySpline.ControlPointCount - 1 + splineCloseStateCountOffset) * 2 * 3];
            for (int i = 0; i < (targetCurvySpline.ControlPointCount - 1 + splineCloseStateCountOffset) * 2; i++)
            {
                int index = i / 2;
                if (i % 2 == 0)
                {
                    tirangleArray1[i * 3 + 0] = index * 2 + 0;
                    tirangleArray1[i * 3 + 1] = index * 2 + 3;
                    tirangleArray1[i * 3 + 2] = index * 2 + 1;
                }
                else
                {
                    tirangleArray1[i * 3 + 0] = index * 2 + 0;
                    tirangleArray1[i * 3 + 1] = index * 2 + 2;
                    tirangleArray1[i * 3 + 2] = index * 2 + 3;
                }
            }
            triangles.AddRange(tirangleArray1);
        }
        normalList.AddRange(normals);
        resultMesh.vertices = vertices;
        resultMesh.uv = uvs;
        resultMesh.tangents = tangents;
        resultMesh.triangles = triangles.ToArray();
        resultMesh.normals = normalList.ToArray();
        SetMesh(resultMesh);
        base.UpdateMesh();
    }
}
