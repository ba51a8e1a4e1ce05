/*
 * Runs the city check when the component starts, either right away or after delayTime seconds
 * through a DOTween delayed call.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 城市场景自动加载脚本
/// </summary>
public class CitySceneAutoLoad : MonoBehaviour
{
	public bool autoLoadCity = true;  // 是否自动加载城市场景
	public float delayTime = 2.0f;    // 延迟时间（秒）
	
	void Start()
	{
		if (autoLoadCity)
		{
			LoadCityScene();
		}
	}
	
	/// <summary>
	/// 延迟后加载城市场景
	/// </summary>
	public void LoadCityScene()
	{
		// A zero or negative delay skips the tween and runs CityCheck in the same frame.
		if (delayTime > 0)
		{
			// 使用DOVirtual.DelayedCall进行延迟加载
			DOVirtual.DelayedCall(delayTime, () => {
				LoadCitySceneWithoutDelay();
			});
		}
		else
		{
			LoadCitySceneWithoutDelay();
		}
	}
	
	/// <summary>
	/// 立即加载城市场景
	/// </summary>
	public void LoadCitySceneWithoutDelay()
	{
		CityScene.CityCheck();
	}
}
