using UnityEngine;

/// <summary>
/// 在游戏开始时隐藏对应UI
/// </summary>
    public class HideUiSprite : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            // Registers this object with the game UI list when a game rule is present.
            if (CarParkGameRule.single)
            {
                CarParkGameRule.single.uiCtrl.gameUIControl.Add(gameObject);
            }
        }
    }
