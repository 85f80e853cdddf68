/*
 * Turns each text command into calls on Host and the scene's scripts. Run strips everything after
 * '#', splits the rest on spaces and hands the words to Do. Do loads levels, sets input, runs
 * frames, sends trigger and collision messages, or reads and writes script fields by reflection.
 * Expected failures each become one printed line, and any other exception leaves Run. The builder
 * given to Host.Begin prints "loaded NAME" before Levels.Build, so every level load is reported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Carries out the example's commands, one a line, playing the host's part: levels, input, what
/// the player meets, and the inspector. A wrong command prints one line saying so.
/// </summary>
public class Runner
{
    readonly TextWriter output;

    public Runner(TextWriter output)
    {
        this.output = output;
        // Begin clears the whole scene, time and input, so making a second Runner wipes the first
        // one's state.
        Host.Begin(name =>
        {
            output.WriteLine($"loaded {name}");
            Levels.Build(name);
        });
    }

    public void Run(string line)
    {
        var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            Do(words);
        }
        catch (IndexOutOfRangeException)
        {
            // Too few words make words[n] throw; for example, "axis Horizontal" prints "axis: a
            // word is missing".
            output.WriteLine($"{words[0]}: a word is missing");
        }
        catch (TargetInvocationException e)
        {
            output.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
        }
        catch (Exception e) when (e is InvalidOperationException || e is FormatException || e is OverflowException)
        {
            // InvalidOperationException comes from this class's own checks; FormatException and
            // OverflowException come from parsing.
            output.WriteLine(e.Message);
        }
    }

    void Do(string[] words)
    {
        switch (words[0])
        {
            case "level":
                if (!Levels.All.ContainsKey(words[1]))
                {
                    throw new InvalidOperationException($"no level {words[1]}");
                }
                Application.LoadLevel(words[1]);
                Host.RunFrame();
                Host.RunFrame();
                break;
            case "axis":
                Host.SetAxis(words[1], Number(words[2]));
                break;
            case "press":
                // The press is recorded against the next frame to run, frameCount + 1, and the
                // button stays held until release.
                Host.PressButton(words[1]);
                break;
            case "release":
                Host.ReleaseButton(words[1]);
                break;
            case "wait":
                // Seconds become whole frames of 0.02 s: "wait 0.1" runs 5 frames, and zero or a
                // negative time runs none.
                for (int frames = (int)Math.Round(Number(words[1]) / Host.FrameTime); frames > 0; frames--)
                {
                    Host.RunFrame();
                }
                break;
            case "trigger":
                Meet(words, "OnTriggerEnter2D");
                break;
            case "leave":
                Meet(words, "OnTriggerExit2D");
                break;
            case "collide":
                Meet(words, "OnCollisionEnter2D");
                break;
            case "stay":
                Meet(words, "OnCollisionStay2D");
                break;
            case "set":
                // For example, "set Player HealthManager.repeatDamagePeriod 2" finds the component
                // by type name, then the field, then converts "2" to the field's type.
                var component = Part(words[1], words[2], out var fieldName);
                var field = Field(component, fieldName);
                field.SetValue(component, Value(words[3], field.FieldType));
                break;
            case "call":
                var target = Part(words[1], words[2], out var methodName);
                var method = target.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance)
                    ?? throw new InvalidOperationException($"{words[2]} is no public method");
                // Takes one word per parameter from words[3] on, each converted by Value. Too few
                // words end in "a word is missing", and extra words are ignored. An exception
                // inside the method arrives wrapped and is printed by its inner type.
                method.Invoke(target, method.GetParameters().Select((p, i) => Value(words[3 + i], p.ParameterType)).ToArray());
                break;
            case "show":
                Show(Find(words[1]));
                break;
            default:
                throw new InvalidOperationException($"no command {words[0]}");
        }
    }

    /// <summary>
    /// The object meets a new one tagged TAG: the message reaches its scripts in the physics step of
    /// the frame that runs, as the engine sends it.
    /// </summary>
    void Meet(string[] words, string message)
    {
        var target = Find(words[1]);
        if (!target.GetComponents<Collider2D>().Any(c => c.enabled))
        {
            throw new InvalidOperationException($"{target.name} has no enabled collider");
        }
        // The met object is new each time, is named and tagged by the second word, and stays in
        // the scene afterward. A position needs both the x and the y word.
        var other = new GameObject(words[2]) { tag = words[2] };
        if (words.Length > 3)
        {
            other.transform.position = new Vector3(Number(words[3]), Number(words[4]), 0);
        }
        var collider = other.AddComponent<BoxCollider2D>();
        object met = message.StartsWith("OnTrigger") ? collider : new Collision2D(other);
        // The message runs inside the next frame's physics step, after FixedUpdate and before
        // Update, and reaches only the target's scripts.
        Host.RunFrame(() => target.SendMessage(message, met));
    }

    void Show(GameObject shown)
    {
        var parent = shown.transform.parent;
        output.WriteLine($"{shown.name}: {(shown.activeSelf ? "active" : "inactive")}, position {shown.transform.position}, "
            + $"scale {shown.transform.localScale}, parent {(parent ? parent.name : "none")}");
        // Skip(1) leaves out the Transform, which is always the first component. Scripts list
        // their inspector fields; other components use their own ToString, such as "2 plays".
        foreach (var component in shown.GetComponents<Component>().Skip(1))
        {
            var state = component is MonoBehaviour
                ? string.Join(", ", Fields(component).Select(f => $"{f.Name} {Text(f.GetValue(component))}"))
                : component.ToString();
            output.WriteLine($"  {component.GetType().Name}: {state}");
        }
    }

    /// <summary>
    /// Case order matters: colliders are matched before other engine objects so their enabled state
    /// shows, and arrays give only their length. Numbers print in the invariant culture, so 0.5
    /// prints as "0.5". The null case tests the reference, so a destroyed object still shows its
    /// name.
    /// </summary>
    static string Text(object value) => value switch
    {
        null => "none",
        Collider2D collider => $"{collider.name} ({collider})",
        UnityEngine.Object engineObject => engineObject.name,
        LayerMask mask => mask.value.ToString(),
        Array array => $"[{array.Length}]",
        string text => $"\"{text}\"",
        IFormattable number => number.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };

    /// <summary>
    /// Searches every object, inactive ones too, and takes the first one made with that name.
    /// </summary>
    static GameObject Find(string name) =>
        Host.Objects.FirstOrDefault(o => o.name == name) ?? throw new InvalidOperationException($"no object {name}");

    /// <summary>COMPONENT.MEMBER on the named object: the component, and the member's name.</summary>
    static Component Part(string objectName, string path, out string member)
    {
        // With no dot, dot is -1, so the type name and the member are both the whole path. Types
        // match by exact class name, and the first such component wins.
        var dot = path.IndexOf('.');
        var typeName = dot < 0 ? path : path.Substring(0, dot);
        member = path.Substring(dot + 1);
        return Find(objectName).GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == typeName)
            ?? throw new InvalidOperationException($"{objectName} has no {typeName}");
    }

    /// <summary>The fields the inspector shows: public or [SerializeField].</summary>
    static IEnumerable<FieldInfo> Fields(Component component) =>
        component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));

    public static FieldInfo Field(Component component, string name) =>
        Fields(component).FirstOrDefault(f => f.Name == name)
            ?? throw new InvalidOperationException($"{component.GetType().Name} has no field {name}");

    /// <summary>
    /// Only int, float, bool and string can be given. bool accepts "true" or "False" in any letter
    /// case, and "abc" for an int gives FormatException.
    /// </summary>
    static object Value(string text, Type type)
    {
        if (type != typeof(int) && type != typeof(float) && type != typeof(bool) && type != typeof(string))
        {
            throw new InvalidOperationException($"{type.Name} is not an int, float, bool or string");
        }
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
}
