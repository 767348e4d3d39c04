using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the host does: starts a scene on the engine stand-in, feeds input, runs
// frames and reads back the GUI draws, the scene and the log.
public class Play : IDisposable
{
    public static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + Environment.ProcessId + ".txt");
    public readonly List<string> Log = new List<string>();

    public Play(string scene, bool freshPrefs = true)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", PrefsFile);
        if (freshPrefs) File.Delete(PrefsFile);
        UnityEngine.Random.InitState(1);
        Engine.Log = Log.Add;
        Engine.Start(scene);
    }

    public Play Frames(int n)
    {
        Engine.RunFrames(n);
        return this;
    }

    public Play Key(KeyCode k)
    {
        Input.PressKey(k, true);
        return Frames(1);
    }

    // clicks the GUI point and runs two frames, the mouse going down in the first
    public Play Click(float x, float y)
    {
        Input.PressMouse(x, y, true);
        return Frames(2);
    }

    public Play Click(string text)
    {
        Rect r = Draw(text).rect;
        return Click(r.center.x, r.center.y);
    }

    public string Scene { get { return Engine.LoadedScene; } }

    public IEnumerable<string> Texts { get { return GUI.draws.Select(d => d.text); } }

    public GUIDraw Draw(string text)
    {
        return GUI.draws.Single(d => d.text == text);
    }

    public bool Shows(string text)
    {
        return Texts.Any(t => t.Contains(text));
    }

    public static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public void Dispose()
    {
        Engine.Log = Console.WriteLine;
    }
}
