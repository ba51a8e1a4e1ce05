// Stand-in for CN Controls (CnControls): virtual axes that controls register and readers get by
// name.
using System.Collections.Generic;

namespace CnControls
{
    public class VirtualAxis
    {
        public string Name;
        public float Value;

        public VirtualAxis(string name)
        {
            Name = name;
        }
    }

    public static class CnInputManager
    {
        static List<VirtualAxis> axes = new List<VirtualAxis>();

        public static void RegisterVirtualAxis(VirtualAxis axis)
        {
            if (!axes.Contains(axis))
            {
                axes.Add(axis);
            }
        }

        public static void UnregisterVirtualAxis(VirtualAxis axis) { axes.Remove(axis); }

        /// <summary>The value of the axis registered last under that name, or 0.</summary>
        public static float GetAxis(string axisName)
        {
            VirtualAxis axis = axes.FindLast(a => a.Name == axisName);
            return axis == null ? 0 : axis.Value;
        }
    }
}
