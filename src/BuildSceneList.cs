/*
 * Holds scene names, edited in the inspector, for SceneLoading's dropdown.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildSceneList : MonoBehaviour {

    public List<string> nameList = new List<string>();
}
