// Plays the game as a player would: the example's scenes and typed lines, with the output read back.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly int errors = Engine.Errors;

    protected Play()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
    }

    /// <summary>A start of the program: the ads plug-in is new, the menu is loaded.</summary>
    protected string Start()
    {
        typeof(Advertisements).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Advertisements.Instance, false);
        int mark = output.GetStringBuilder().Length;
        Host.Start();
        return output.ToString()[mark..] + Host.Render();
    }

    /// <summary>Typed lines; gives what they printed and then the screen.</summary>
    protected string Do(params string[] lines)
    {
        int mark = output.GetStringBuilder().Length;
        foreach (string line in lines) Host.Do(line);
        return output.ToString()[mark..] + Host.Render();
    }

    /// <summary>What an action printed.</summary>
    protected string Output(Action action)
    {
        int mark = output.GetStringBuilder().Length;
        action();
        return output.ToString()[mark..];
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.True(errors == Engine.Errors, "script errors:\n" + output);
    }
}
