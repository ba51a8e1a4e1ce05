using UnityEngine;

namespace LPHintInfo
{
    /// <summary>
    /// The scene's day time; scripts that follow day and night read nowTime from it.
    /// </summary>
    public class LanvozaDayTimeSystem : MonoBehaviour
    {
        static LanvozaDayTimeSystem single;

        /// <summary>
        /// Hour of the day, 0 to 24.
        /// </summary>
        public float nowTime = 12;

        void Awake()
        {
            single = this;
        }

        /// <summary>
        /// Null when the scene has no day time system.
        /// </summary>
        public static LanvozaDayTimeSystem GetSington()
        {
            return single;
        }
    }
}
