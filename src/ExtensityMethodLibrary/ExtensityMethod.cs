using UnityEngine;
using System.Collections.Generic;

namespace ExtensityMethodLibrary
{
    public static class ExtensityMethod
    {
        /// <summary>
        /// Drops null entries and entries whose object has been destroyed.
        /// </summary>
        public static void ClearNullItem<T>(ref List<T> list) where T : Object
        {
            list.RemoveAll(item => item == null);
        }

        /// <summary>
        /// Destroys at once, so a caller that checks for null right after sees the object gone.
        /// </summary>
        public static void DestroyObject(this GameObject target)
        {
            Object.DestroyImmediate(target);
        }
    }
}
