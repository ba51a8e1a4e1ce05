using UnityEngine;
using FluffyUnderware.Curvy;

/// <summary>
/// Base of the scripts that build a mesh along a Curvy spline into a mesh filter.
/// </summary>
public class CurvySplineMeshMaker : MonoBehaviour
{
    [System.Flags]
    public enum NormalDirection
    {
        None = 0,
        Front = 1,
        Back = 2
    }

    public MeshFilter targetMeshFilter;
    public CurvySpline targetCurvySpline;
    public Vector2 textureUVOffset = Vector2.zero;
    public Vector2 textureUnitSize = new Vector2(1, 1);
    public NormalDirection normalDirection = NormalDirection.Front;

    /// <summary>
    /// Finds the mesh filter and the spline on this object when they are not set.
    /// </summary>
    public void CurvySplineCheck()
    {
        if (targetMeshFilter == null)
        {
            targetMeshFilter = GetComponent<MeshFilter>();
        }
        if (targetCurvySpline == null)
        {
            targetCurvySpline = GetComponent<CurvySpline>();
        }
    }

    public void SetMesh(Mesh mesh)
    {
        targetMeshFilter.sharedMesh = mesh;
    }

    public virtual void UpdateMesh()
    {
    }
}
