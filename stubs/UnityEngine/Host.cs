// Host side of the engine stand-in, not Unity API: what the engine's player does around the
// scripts. The example and the tests drive it: the builder of levels, frames, input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static string levelAsked;
        internal static int frameCount;
        static Action<string> buildLevel;

        /// <summary>Every object of the scene, active or not, in the order made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        internal static IEnumerable<GameObject> Active() => objects.Where(o => o.activeSelf);

        /// <summary>A new play: the scene, time and input start empty; the builder fills each level loaded.</summary>
        public static void Begin(Action<string> levelBuilder)
        {
            foreach (var o in objects.ToList()) Remove(o);
            destroyed.Clear();
            levelAsked = null;
            frameCount = 0;
            Time.time = 0;
            Application.loadedLevelName = null;
            Input.axes.Clear();
            Input.held.Clear();
            Input.pressedFor.Clear();
            CrossPlatformInputManager.virtualAxes.Clear();
            buildLevel = levelBuilder;
        }

        /// <summary>Every object not kept by DontDestroyOnLoad leaves, and the builder fills the level.</summary>
        public static void LoadLevel(string name)
        {
            foreach (var o in objects.Where(o => !o.kept).ToList()) Remove(o);
            Application.loadedLevelName = name;
            buildLevel(name);
        }

        /// <summary>
        /// One frame of 0.02 s: Start, FixedUpdate, the physics step (forces into velocity, then what
        /// the host lets meet), Update; then destroyed objects leave and an asked-for level loads.
        /// </summary>
        public static void RunFrame(Action physics = null)
        {
            frameCount++;
            var scripts = Active().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => s.enabled && !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            Send(scripts, "FixedUpdate");
            foreach (var body in Active().SelectMany(o => o.GetComponents<Rigidbody2D>()))
            {
                body.velocity += body.force * FrameTime;
                body.force = new Vector2();
            }
            physics?.Invoke();
            Send(scripts, "Update");
            foreach (var o in destroyed.ToList()) Remove(o);
            destroyed.Clear();
            if (levelAsked != null)
            {
                var name = levelAsked;
                levelAsked = null;
                LoadLevel(name);
            }
            Time.time += FrameTime;
        }

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        public static void PressButton(string buttonName)
        {
            Input.held.Add(buttonName);
            Input.pressedFor[buttonName] = frameCount + 1;
        }

        public static void ReleaseButton(string buttonName) => Input.held.Remove(buttonName);

        static void Send(List<MonoBehaviour> scripts, string message)
        {
            foreach (var script in scripts.Where(s => s.enabled && s.gameObject.activeSelf && s.started)) script.Call(message);
        }

        static void Remove(GameObject o)
        {
            foreach (Transform child in o.transform) Remove(child.gameObject);
            o.transform.parent = null;
            objects.Remove(o);
            o.destroyed = true;
            foreach (var component in o.components) component.destroyed = true;
        }
    }
}
