using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the host does: a fresh boot in a temporary data folder, then typed lines.
public static class Session
{
    public static string DataDir { get; private set; }

    // A first start: an empty data folder, scene 0 loaded.
    public static void Boot()
    {
        DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Program.Boot(DataDir);
    }

    // A later start on the same data folder (what a relaunch of the app reads back).
    public static void Restart() { Program.Boot(DataDir); }

    // Boots and presses start, then waits on the menu scene.
    public static void BootToMenu()
    {
        Boot();
        Run("LoadSceneUI ButtonAct_Start", "wait 2");
    }

    // Typed lines as the host reads them; returns what they printed.
    public static string Run(params string[] lines)
    {
        var w = new StringWriter();
        foreach (var l in lines) Program.Execute(l, w);
        return w.ToString();
    }

    public static T Find<T>(string name) where T : Component { return Scenes.Find(name).GetComponent<T>(); }

    public static DataClass Data { get { return DataClass.Instance; } }

    // The first active component of type T (that pick accepts).
    public static T Active<T>(Func<T, bool> pick = null) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => pick == null || pick(c));
    }

    // What the game printed to the console while a ran.
    public static string Logged(Action a)
    {
        TextWriter old = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        try { a(); } finally { Console.SetOut(old); }
        return w.ToString();
    }
}
