using UnityEngine;
using UnityEngine.UI;

public class MissionInfoUI : MonoBehaviour
{
    public Text infoText;
    public Color successColor = Color.green;
    public Color failColor = Color.red;

    /// <summary>
    /// Shows the text, coloured as a success or a failure.
    /// </summary>
    public void ShowInfo(string info, bool issuccess)
    {
        gameObject.SetActive(true);
        infoText.text = info;
        infoText.color = issuccess ? successColor : failColor;
    }
}
