using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// A UI panel that scales in when shown and out when hidden. Panels register by id when they
/// awake, so ShowTween and HideTween reach every panel of that id.
/// </summary>
public class UITween : MonoBehaviour
{
    static List<UITween> tweens = new List<UITween>();

    public string id = string.Empty;
    // Shorter than the 0.5 s that callers wait before deactivating a hidden panel.
    public float duration = 0.3f;

    void Awake()
    {
        tweens.Add(this);
    }

    void OnDestroy()
    {
        tweens.Remove(this);
    }

    public static void ShowTween(string id)
    {
        foreach (UITween tween in tweens.ToArray())
        {
            if (tween.id == id)
            {
                tween.Show();
            }
        }
    }

    public static void HideTween(string id)
    {
        foreach (UITween tween in tweens.ToArray())
        {
            if (tween.id == id)
            {
                tween.Hide();
            }
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, duration).SetUpdate(true);
    }

    public void Hide()
    {
        transform.DOScale(Vector3.zero, duration).SetUpdate(true);
    }
}
