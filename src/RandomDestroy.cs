/*
 * When Start runs, keeps a random subset of the listed objects and passes the rest to
 * ExtensityMethod.DestroyObject.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;

public class RandomDestroy : MonoBehaviour
{
	/// <summary>
	/// 保留数量
	/// </summary>
	public int keepCount = 0;
	/// <summary>
	/// 目标列表
	/// </summary>
	public List<GameObject> targetList = new List<GameObject> ();

	/// <summary>
	/// 重置时自动设置目标
	/// </summary>
	public void Reset(){
		AddChildToList ();
	}
	/// <summary>
	/// 添加子物体到列表
	/// </summary>
	[ContextMenu("AddChildToList")]
	void AddChildToList(){
		for (int i = 0; i < transform.childCount; i++) {
			targetList.Add(transform.GetChild(i).gameObject);
		}
	}
	// Use this for initialization
	public void Start ()
    {
		RandomDestroyObject ();
	}

	/// <summary>
	/// 随机销毁物体
	/// </summary>
	[ContextMenu("RandomDestroyObject")]
	void RandomDestroyObject(){
		ExtensityMethod.ClearNullItem (ref targetList);
		// Each pass removes one random entry from the list, which spares that object. The loop
		// stops early if the list empties, so a keepCount above the list size keeps everything.
		for (int i = 0; i < keepCount && targetList.Count > 0; i++) {
			targetList.RemoveAt(Random.Range(0, targetList.Count*100) % targetList.Count);
		}
		for (int i = 0; i < targetList.Count; i++) {
			if(targetList[i] != null)
				ExtensityMethod.DestroyObject(targetList[i]);
		}
	}

}
