// Stand-in for Unity's Standard Assets, which no registry serves: the cross-platform virtual axes,
// the waypoint circuit and the car AI switch, as the scripts call them.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

        public static bool AxisExists(string name) { return axes.ContainsKey(name); }
        public static void RegisterVirtualAxis(VirtualAxis axis) { axes.Add(axis.name, axis); }
        public static VirtualAxis VirtualAxisReference(string name) { return axes[name]; }

        /// <summary>
        /// The axis's value, or 0 when no axis has that name.
        /// </summary>
        public static float GetAxis(string name)
        {
            return AxisExists(name) ? axes[name].GetValue : 0;
        }

        public class VirtualAxis
        {
            float value;

            public VirtualAxis(string name) { this.name = name; }

            public string name { get; private set; }
            public float GetValue { get { return value; } }

            public void Update(float newValue) { value = newValue; }
            public void Remove() { axes.Remove(name); }
        }
    }
}

namespace UnityStandardAssets.Utility
{
    public class WaypointCircuit : MonoBehaviour { }
}

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarAIControl : MonoBehaviour
    {
        public bool driving = true;

        public void SetDriving(bool value) { driving = value; }
    }
}
