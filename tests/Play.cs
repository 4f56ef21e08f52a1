using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state: one run at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the start, driven by its commands as a player does, with its own PlayerPrefs.</summary>
public sealed class Play : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    readonly StringWriter log = new StringWriter();
    readonly Game game;

    /// <summary>Saved "key=value" lines, as an earlier run on the phone left them.</summary>
    public Play(params string[] saved)
    {
        File.WriteAllLines(prefs, saved);
        game = new Game(prefs, log);
    }

    public Play Do(params string[] commands)
    {
        foreach (string c in commands)
            game.Do(c);
        return this;
    }

    /// <summary>How many times the start printed that line.</summary>
    public int Printed(string line) { return log.ToString().Split('\n').Count(l => l.TrimEnd() == line); }

    /// <summary>From the menu into the driving scene in that mode, past the patient intro.</summary>
    public Play Drive(string mode = "Steering")
    {
        return Do("click 1000 510", mode == "Tilt" ? "click 780 350" : "click 450 350", "click 1020 80", "click 1000 170", "wait 8.1");
    }

    /// <summary>Drives to the patient and closes the oxygen dialog.</summary>
    public Play PickUp() { return Do("goto patient", "click 640 540"); }

    /// <summary>The ambulance, or the named object, to that point.</summary>
    public Play Goto(float x, float z, string name = null) { return Do(FormattableString.Invariant($"{(name == null ? "goto" : "move " + name)} {x} {z}")); }
    public Play Wait(float seconds) { return Do(FormattableString.Invariant($"wait {seconds}")); }

    public static Drawing Drawn(string texture) { return GUI.drawn.FirstOrDefault(d => d.texture == texture); }
    public static bool Shows(string texture) { return Drawn(texture) != null; }
    public static bool ShowsText(string text) { return GUI.drawn.Any(d => d.text == text); }
    public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
    public static int Traffic { get { return Engine.Active().Count(o => o.GetComponent<AI_Translation>() != null); } }
    public static WheelCollider FrontLeft { get { return Get<WheelCollider>("FL_WC"); } }

    public void Dispose() { File.Delete(prefs); }
}
