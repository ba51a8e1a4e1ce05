using UnityEngine;
using UnityEngine.UI;



[System.Serializable]
public class ColorValue
{
    /// <summary>
    /// 目标颜色
    /// </summary>
	public Color32 color = Color.white;

    /// <summary>
    /// 目标颜色字符串
    /// </summary>
	public string value = string.Empty;

	/// <summary>
	/// 设置颜色值
	/// </summary>
	/// <param name="targetColor"></param>
	public void SetColor(Color32 targetColor){
		color = targetColor;
		// Color32.ToString gives "RGBA(r, g, b, a)"; cutting the first 5 characters and the
		// closing bracket leaves "r, g, b, a".
		value = color.ToString ().Substring (5);
		value = value.Substring (0, value.Length - 1);
	}

}

/// <summary>
/// This runs in edit mode, so the value string updates in the inspector without playing.
/// </summary>
[ExecuteInEditMode]
public class ColorShow : MonoBehaviour {

    /// <summary>
    /// 目标文本
    /// </summary>
	public Text targetText;
	
    /// <summary>
    /// 目标颜色
    /// </summary>
	public Color32 targetColor;

    /// <summary>
    /// 当前的颜色数值
    /// </summary>
	public ColorValue currentMax = new ColorValue();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (targetText != null) {
			targetColor = targetText.color;
		}
		currentMax.SetColor (targetColor);
	}
}
