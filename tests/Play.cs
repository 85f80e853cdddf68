using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example as a user does: commands in, the scripts' state read back.</summary>
public class Play
{
    public readonly StringWriter Output = new StringWriter();
    public readonly StringWriter Errors = new StringWriter();
    readonly Runner runner;

    public Play(string level)
    {
        Console.SetError(Errors);
        runner = new Runner(Output);
        Run("level " + level);
    }

    public void Run(params string[] lines)
    {
        foreach (var line in lines)
        {
            runner.Run(line);
        }
    }

    public static GameObject Object(string name) => Host.Objects.FirstOrDefault(o => o.name == name);

    public static T Get<T>(string name) => Object(name).GetComponent<T>();

    public int Loads(string level) => Output.ToString().Split('\n').Count(l => l.Trim() == "loaded " + level);
}
