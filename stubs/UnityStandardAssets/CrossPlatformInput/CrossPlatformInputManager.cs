// Replaces the outside cross-platform input manager, written from its callers here
// (characterController and InputAxisScrollbar): virtual axes over the engine's Input.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        internal static readonly Dictionary<string, float> virtualAxes = new Dictionary<string, float>();

        /// <summary>Keeps a virtual axis, given from then on in place of the engine's.</summary>
        public static void SetAxis(string name, float value) => virtualAxes[name] = value;

        public static float GetAxis(string name) => virtualAxes.TryGetValue(name, out var value) ? value : Input.GetAxis(name);
        public static float GetAxisRaw(string name) => virtualAxes.TryGetValue(name, out var value) ? value : Input.GetAxisRaw(name);
        public static bool GetButton(string name) => Input.GetButton(name);
        public static bool GetButtonDown(string name) => Input.GetButtonDown(name);
    }
}
