/*
 * Captures a hierarchy of prefab instances as a flat, depth-tagged list and rebuilds it under this
 * object. GetNowData walks the child transforms that carry EasyPrefabNode and builds a tree of
 * EasyPrefabNodeDataTree. It then flattens that tree depth-first into nodeList, with one depth per
 * entry. LoadAsset reads the list back in order, using a table of parents indexed by depth to
 * place each instance, and applies any stored extra data through EasyPrefabExData. CleanNodes runs
 * first, so a reload replaces earlier instances.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One entry of the flat list. Depth 0 means a direct child of the root, and isFirsrOfChild is set
/// on the first entry of each sibling group.
/// </summary>
[Serializable]
public class EasyPrefabNodeData
{
    public string name;
    public Vector3 position;
    public Vector3 angle;
    public Vector3 scale;
    public int depth;
    public GameObject prefab;
    public List<EasyPrefabsStringData> exData;

    public bool isFirsrOfChild;
}

/// <summary>
/// Tree form used only while capturing; list holds the child nodes in transform order.
/// </summary>
public class EasyPrefabNodeDataTree
{
    public string name;
    public Vector3 position;
    public Vector3 angle;
    public Vector3 scale;
    public GameObject prefab;
    public List<EasyPrefabsStringData> exData;

    public List<EasyPrefabNodeDataTree> list = new List<EasyPrefabNodeDataTree>();
}

public class EasyPrefabNode : MonoBehaviour {
    
    /// <summary>
    /// assetName is what capture stores as the entry name; FreashAssetName copies the object name
    /// into it.
    /// </summary>
    public string assetName = string.Empty;
    public string tag1 = string.Empty;
    public string tag2 = string.Empty;
    public string tag3 = string.Empty;
    /// <summary>
    /// When CreatBySelf is set, capture records this node but does not descend into its children.
    /// </summary>
    public bool CreatBySelf = false;
    public bool AutoCreat = false;
    public List<EasyPrefabNodeData> nodeList = new List<EasyPrefabNodeData>();
	// Use this for initialization
	void Start () {
        if (AutoCreat)
        {
            LoadAsset();
        }
	}

    /// <summary>
    /// One helper transform shared by every instance and created on first need. It converts a local
    /// position, angle and scale into a world pose for Instantiate.
    /// </summary>
    public static Transform assetTargetPivot;

    public void LoadAsset()
    {
        CleanNodes();

        // posList[d] is the parent for entries at depth d. posList[0] is this transform, and each
        // placed node becomes the parent for depth d+1. For depths 0,1,1,0, the first entry goes
        // under the root and becomes posList[1], the next two go under it, and the last goes under
        // the root and replaces posList[1]. Depth may rise by at most one from one entry to the
        // next.
        List<Transform> posList = new List<Transform>();
        posList.Add(transform);
        int nowDepth = 0;
        for (int i = 0; i < nodeList.Count; i++)
        {
            if(nodeList[i].prefab == null)
            {
                Debug.LogError("Prafab :" + nodeList[i].name + " is null");
                // A skipped entry's parent takes its slot in posList, so entries below it attach
                // one level up.
                nowDepth = nodeList[i].depth;
                if (posList.Count <= (nowDepth + 1))
                {
                    posList.Add(posList[nowDepth]);
                }
                else
                {
                    posList[nowDepth + 1] = posList[nowDepth];
                }
                continue;
            }
            nowDepth = nodeList[i].depth;


            GameObject newNode = null;

            if(assetTargetPivot == null)
            {
                assetTargetPivot = new GameObject(typeof(EasyPrefabNode).ToString()+"_LoadAssetPivot").transform;
            }
            // The pivot is parented and posed in local space, so its world position and rotation
            // can be passed straight to Instantiate.
            assetTargetPivot.transform.parent = posList[nowDepth];
            assetTargetPivot.transform.localPosition = nodeList[i].position;
            assetTargetPivot.transform.localEulerAngles = nodeList[i].angle;
            assetTargetPivot.transform.localScale = nodeList[i].scale;

            newNode = (GameObject)Instantiate(nodeList[i].prefab, assetTargetPivot.position, assetTargetPivot.rotation);
            newNode.transform.parent = posList[nowDepth];
            // Instantiate takes only position and rotation, so scale is copied separately after
            // reparenting.
            newNode.transform.localScale = assetTargetPivot.localScale;

            //读取数据
            EasyPrefabExData exData = newNode.GetComponent<EasyPrefabExData>();

            if(exData != null )
            {
                exData.SetExData(nodeList[i].exData);
            }

            if (posList.Count <= (nowDepth+1))
            {
                posList.Add(newNode.transform);
            }
            else
            {
                posList[nowDepth + 1] = newNode.transform;
            }
        }

        // The shared pivot is detached so it does not stay under a node of this hierarchy.
        if (assetTargetPivot != null)
        {
            assetTargetPivot.parent = null;
        }
    }
    /// <summary>
    /// Only children carrying EasyPrefabNode are captured; any other child, together with its
    /// subtree, is skipped.
    /// </summary>
    public void GetNowData()
    {
        List<EasyPrefabNodeDataTree> _nodeList = new List<EasyPrefabNodeDataTree>();
        for (int i = 0; i < transform.childCount; i++)
        {
            EasyPrefabNodeDataTree node = new EasyPrefabNodeDataTree();
            Transform child = transform.GetChild(i);

            if (child.GetComponent<EasyPrefabNode>() != null)
            {
                node.name = child.GetComponent<EasyPrefabNode>().assetName;
                node.position = child.localPosition;
                node.angle = child.localEulerAngles;
                node.scale = child.localScale;
                if(child.GetComponent<EasyPrefabExData>() != null)
                {
                    // GetExData refreshes dataList before it is read. node.exData then refers to
                    // that same list object rather than a copy.
                    child.GetComponent<EasyPrefabExData>().GetExData();
                    node.exData = child.GetComponent<EasyPrefabExData>().dataList;
                }

                if(!child.GetComponent<EasyPrefabNode>().CreatBySelf)
                    ReadFromTransfrom(child,node);

                _nodeList.Add(node);
            }
        }

        // nodeList is replaced here, and TreeDataToUseData appends to it.
        nodeList = new List<EasyPrefabNodeData>();

        TreeDataToUseData(_nodeList, 0);
    }

    void ReadFromTransfrom(Transform tram,EasyPrefabNodeDataTree parentNode)
    {
        for (int i = 0; i < tram.childCount; i++)
        {
            EasyPrefabNodeDataTree node = new EasyPrefabNodeDataTree();
            Transform child = tram.GetChild(i);

            if (child.GetComponent<EasyPrefabNode>() != null)
            {
                node.name = child.GetComponent<EasyPrefabNode>().assetName;
                node.position = child.localPosition;
                node.angle = child.localEulerAngles;
                node.scale = child.localScale;
                if (child.GetComponent<EasyPrefabExData>() != null)
                {
                    child.GetComponent<EasyPrefabExData>().GetExData();
                    node.exData = child.GetComponent<EasyPrefabExData>().dataList;
                }
                if (!child.GetComponent<EasyPrefabNode>().CreatBySelf)
                    ReadFromTransfrom(child, node);

                parentNode.list.Add(node);
            }
        }
    }

    /// <summary>
    /// Writes entries in pre-order: each node comes before its children, which get _depth+1. This
    /// matches the order LoadAsset needs, where a parent is placed before its subtree.
    /// </summary>
    void TreeDataToUseData(List<EasyPrefabNodeDataTree> _list, int _depth)
    {
        for (int i = 0; i < _list.Count; i++)
        {
            EasyPrefabNodeData node = new EasyPrefabNodeData();

            node.name = _list[i].name;
            node.position = _list[i].position;
            node.angle = _list[i].angle;
            node.scale = _list[i].scale;
            node.prefab = _list[i].prefab;
            node.depth = _depth;
            node.exData = _list[i].exData;

            if (i == 0)
            {
                node.isFirsrOfChild = true;
            }

            nodeList.Add(node);
            TreeDataToUseData(_list[i].list, _depth + 1);
        }
    }

    /// <summary>
    /// Children are gathered into an array first, so the destroy loop works on a fixed set. Only
    /// children carrying EasyPrefabNode are removed.
    /// </summary>
    public void CleanNodes()
    {
        Transform[] child = new Transform[transform.childCount];

        for(int i =0 ;i< transform.childCount;i++)
        {
            child[i] = transform.GetChild(i);
        }
        for(int i=0;i<child.Length;i++)
        {
            Transform trs = child[i];
            if (trs.GetComponent<EasyPrefabNode>() != null)
            {
                Destroy(trs.gameObject);
            }
        }
    }

    public void FreashAssetName()
    {
        assetName = gameObject.name;
    }
}
