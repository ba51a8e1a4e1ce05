/*
 * Picks one rider prefab at random; Random.Range excludes Count, so every index stays valid.
 */
using UnityEngine;
using System.Collections.Generic;

public class PeoplePrefabLoader : MonoBehaviour
{
    public List<DancePeople> peoplePrefabs = new List<DancePeople>();

    public DancePeople RandomDancePeoplePrefab()
    {
        return peoplePrefabs[Random.Range(0, peoplePrefabs.Count)];
    }
}
