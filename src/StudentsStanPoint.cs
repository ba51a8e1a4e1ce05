/*
 * Collects the world positions of all child transforms except this one into StandPoints, replacing
 * the earlier list each time it is run from the context menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class StudentsStanPoint : MonoBehaviour {

	public List<Vector3> StandPoints = new List<Vector3> ();

	[ContextMenu("获取子点")]
	public void GetPoints()
	{
		var transfroms = GetComponentsInChildren<Transform> ();

		StandPoints.Clear ();
		for (int i = 0; i < transfroms.Length; i++) {
			if (transfroms [i] != transform) {
				StandPoints.Add (transfroms [i].position);
			}
		}
	}
}
