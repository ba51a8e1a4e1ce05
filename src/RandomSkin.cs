/*
 * Swaps one material on a set of renderers for a material picked at random from
 * targetMaterialList, on Start or from the context menu. RandomSkip picks the material, and
 * ReplaceWheelMaterial replaces, in each renderer's material array, the slots holding the last
 * applied material, or sourceMaterial before any swap. nowUsedMaterial remembers what was applied
 * so the next swap can find it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 修改网格材质.
/// </summary>
public class RandomSkin : MonoBehaviour
{
    public Material sourceMaterial;

    public Material randomMaterial;

    public Material nowUsedMaterial;

    public List<Material> targetMaterialList = new List<Material>();

    public List<Renderer> targetRendererList = new List<Renderer>();

    public void Start()
    {
        RandomSkip();
    }

    [ContextMenu("RandomSkip")]
    public void RandomSkip()
    {
		// Range(0, n*100) % n yields an index from 0 to n-1; with n = 3, a roll of 250 gives 1.
		randomMaterial = this.targetMaterialList[(UnityEngine.Random.Range(0, this.targetMaterialList.Count * 100)) % this.targetMaterialList.Count];

        ReplaceWheelMaterial();
    }

    [ContextMenu("ReplaceWheelMaterial")]
    public void ReplaceWheelMaterial()
    {
        for (int i = 0; i < targetRendererList.Count; i++)
        {
            if (targetRendererList[i] != null)
            {
                // The array is edited as a copy and only takes effect when assigned back below.
                var tempWheel = targetRendererList[i].sharedMaterials;
                if (nowUsedMaterial == null)
                {
                    ReplaceMaterialArray(ref tempWheel, sourceMaterial, randomMaterial);
                }
                else
                {
                    ReplaceMaterialArray(ref tempWheel, nowUsedMaterial, randomMaterial);	
                }

                targetRendererList[i].sharedMaterials = tempWheel;
            }
        }
        // Set after the loop, so every renderer looks for the same old material.
        nowUsedMaterial = randomMaterial;
    }

    [ContextMenu("GetRendererList")]
    public void GetRendererList()
    {
        targetRendererList.Clear();
        // Passing true includes inactive children.
        targetRendererList.AddRange(gameObject.GetComponentsInChildren<Renderer>(true));
    }
    
    /// <summary>
    /// 替换为新的轮子
    /// </summary>
    /// <param name="current"></param>
    /// <param name="old"></param>
    /// <param name="targetNew"></param>
    public static void ReplaceMaterialArray(ref Material[] current, Material old, Material targetNew)
    {
        for (int i = 0; i < current.Length; i++)
        {
            // Every slot equal to old is replaced, so a renderer using it twice changes both.
            if (old == current[i])
            {
                current[i] = targetNew;
            }
        }
    }
}
