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
        AudioListener.pause = false;
    }

    /// <summary>A start of the program: the ads plug-in and the ad counter are new, the menu is loaded.</summary>
    protected string Start()
    {
        typeof(Advertisements).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Advertisements.Instance, false);
        typeof(AdsManager).GetField("interstitialCalls", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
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

    /// <summary>Starts the program and taps level n in the menu; the intro is skipped unless asked for.</summary>
    protected string Level(int n, bool ads = false, bool intro = false)
    {
        if (!intro) PlayerPrefs.SetInt("startGame", 1);
        if (ads) PlayerPrefs.SetInt("AdsConsent", 1);
        Start();
        return Do("LevelManager.LevelButton " + n);
    }

    /// <summary>Holds a touch button; the player goes 5 units a second, 0.1 more for the release frame.</summary>
    protected string Walk(string button, double seconds) => Do(button + ".PressDown", FormattableString.Invariant($"wait {seconds}"), button + ".Release");

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static Vector3 At(string name) => GameObject.Find(name).transform.position;

    protected static PlayerController Player => GameObject.Find("PlayerController")?.GetComponent<PlayerController>();

    protected static int Count(string text, string part) => text.Split(part).Length - 1;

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
