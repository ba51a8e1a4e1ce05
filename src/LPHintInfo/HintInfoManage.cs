using System;
using DG.Tweening;

namespace LPHintInfo
{
    public static class HintInfoManage
    {
        /// <summary>
        /// Black-screen transition: onBlack runs once the screen has gone black after
        /// blackTime, and onEnd after a further endTime.
        /// </summary>
        public static void PlayBlackEffect(Action onBlack, Action onEnd, float blackTime, float endTime)
        {
            DOVirtual.DelayedCall(blackTime, () =>
            {
                if (onBlack != null)
                {
                    onBlack();
                }
                DOVirtual.DelayedCall(endTime, () =>
                {
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                });
            });
        }
    }
}
