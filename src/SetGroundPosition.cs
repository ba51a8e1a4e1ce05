using UnityEngine;

public class SetGroundPosition
{
    /// <summary>
    /// Casts a ray down from offset above the position against the layer mask; the hit point, or
    /// the position itself when nothing is hit.
    /// </summary>
    public static Vector3 GetGroundPosition(Vector3 position, float offset, LayerMask layer)
    {
        RaycastHit hit;
        if (Physics.Raycast(position + Vector3.up * offset, -Vector3.up, out hit, float.PositiveInfinity, layer))
        {
            return hit.point;
        }
        return position;
    }
}
