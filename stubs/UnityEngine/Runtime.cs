// Stands in for the Unity engine's time, level loading and input, as the host sets them. Not a
// rebuild.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => Host.FrameTime;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>Carried out at the end of the frame; the last one asked for wins.</summary>
        public static void LoadLevel(string name) => Host.levelAsked = name;
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> held = new HashSet<string>();
        internal static readonly Dictionary<string, int> pressedFor = new Dictionary<string, int>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButton(string buttonName) => held.Contains(buttonName);

        /// <summary>True in the first frame after the press only.</summary>
        public static bool GetButtonDown(string buttonName) =>
            pressedFor.TryGetValue(buttonName, out var frame) && frame == Host.frameCount;
    }
}
