// Stands in for the Unity engine's animator, audio and UI text: it keeps what the scripts set,
// plays no sound and draws nothing. Not a rebuild.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && (bool)value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var value) ? (float)value : 0f;

        public override string ToString() =>
            string.Join(", ", parameters.Select(p => string.Format(CultureInfo.InvariantCulture, "{0} {1}", p.Key, p.Value)));
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Counts its plays.</summary>
    public class AudioSource : Behaviour
    {
        public int plays;

        public void Play() => plays++;
        public void PlayOneShot(AudioClip clip, float volumeScale) => plays++;

        public override string ToString() => $"{plays} plays";
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }

        public override string ToString() => $"text \"{text}\"";
    }
}
