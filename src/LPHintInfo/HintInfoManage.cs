using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace LPHintInfo
{
    public static class HintInfoManage
    {
        /// <summary>
        /// Black-screen transition over the FadeCanvas prefab's fader, on unscaled time: it fades
        /// to black over blackTime and runs onBlack, fades back over endTime and runs onEnd, then
        /// removes itself.
        /// </summary>
        public static void PlayBlackEffect(Action onBlack, Action onEnd, float blackTime, float endTime)
        {
            Image fader = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("FadeCanvas"))).GetComponent<FadeEffect>().fader;
            fader.color = new Color(0, 0, 0, 0);
            fader.DOFade(1f, blackTime).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() =>
            {
                if (onBlack != null)
                {
                    onBlack();
                }
                fader.DOFade(0f, endTime).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() =>
                {
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                    UnityEngine.Object.Destroy(fader.gameObject);
                });
            });
        }
    }
}
