using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The free mode hint; ShowHit shows a text on it for a while.
/// </summary>
public class FreeModHit : MonoBehaviour
{
    static FreeModHit single;

    public Text hitText;

    void Awake()
    {
        single = this;
    }

    public static void ShowHit(string text, float time)
    {
        if (single == null)
        {
            return;
        }
        single.gameObject.SetActive(true);
        single.hitText.text = text;
        FreeModHit shown = single;
        DOVirtual.DelayedCall(time, () => { shown.gameObject.SetActive(false); });
    }
}
