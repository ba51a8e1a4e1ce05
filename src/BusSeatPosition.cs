/*
 * Holds one seat's routing data, filled in by BusSeatManager.CaculateSeatInfo, and the person on
 * it. GetSeatedStatePosition takes the first child as the seated pose and leaves the field
 * unchanged when there are no children.
 */
using UnityEngine;
using System.Collections.Generic;

public class BusSeatPosition : MonoBehaviour
{
    public int rowIndex;
    public Transform targetWalkPoint;
    public List<Transform> getOnPath = new List<Transform>();
    public List<Transform> getOffPath = new List<Transform>();
    public int getOnDoorIndex;
    public int getOnPathIndex;
    public int getOffDoorIndex;
    public int getOffPathIndex;

    public Transform seatedStatePotiion;
    public DancePeople people;

    [ContextMenu("GetSeatedStatePosition")]
    public void GetSeatedStatePosition()
    {
        if (transform.childCount > 0)
        {
            seatedStatePotiion = transform.GetChild(0);
        }
    }
}
