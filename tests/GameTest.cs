/*
 * Gives every test a fresh game. Each settable static field in the game's assembly is put back to
 * the value captured when this class first loaded. The environment points saved data at a new
 * temporary folder, console output goes to a buffer, and Commands.Start brings the engine up.
 * Tests then drive the game with text commands through Run and read results from scene objects by
 * path or from the captured output. Dispose restores the console and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh engine with the game's statics as they first were, its own
/// PERSISTENT_DATA_PATH and no installed packages, at HomeScene, and drives it with the start's
/// commands.</summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Constants and readonly statics are left out, so only fields a test can change get reset.
    /// Fields on open generic types are left out because reading them would need type arguments.
    /// </summary>
    static readonly FieldInfo[] statics = typeof(Punch).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.ContainsGenericParameters).ToArray();
    /// <summary>
    /// Values are read once, before any test runs, and each index matches the same index in
    /// statics.
    /// </summary>
    static readonly object[] initial = statics.Select(f => f.GetValue(null)).ToArray();
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string data = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// Statics are reset before the environment is set and before Start, so startup sees the first
    /// values and not values left by an earlier test.
    /// </summary>
    protected GameTest()
    {
        for (int i = 0; i < statics.Length; i++) statics[i].SetValue(null, initial[i]);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
        // With these cleared, package and bundle queries find nothing until a test sets them.
        Environment.SetEnvironmentVariable("INSTALLED_PACKAGES", null);
        Environment.SetEnvironmentVariable("BUNDLE_IDENTIFIER", null);
        // Output is redirected before Start, so messages logged during startup are captured too.
        Console.SetOut(output);
        Commands.Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(data, true);
    }

    protected static void Run(params string[] lines) { foreach (var line in lines) Commands.Run(line); }
    protected string Out { get { return output.ToString(); } }
    protected static bool Shown(string path) { return GameObject.Find(path) != null; }
    protected static T Get<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }
    protected static string Text(string path) { return Get<Text>(path).text; }
    protected static string Toast { get { return Text("Canvas/Toast/Message"); } }

    /// <summary>
    /// Vs mode waits 0.6 s before startGame because the arena panel appears only after a delay: it
    /// is still hidden at 0.4 s and shown at 0.6 s.
    /// </summary>
    protected static void Match(bool single)
    {
        if (single) Run("send Canvas SingleMode", "send Canvas selectArena", "send Canvas startGame");
        else Run("send Canvas VsMode", "send Canvas on_p_SelectClick p1", "send Canvas on_p_SelectClick p2", "wait 0.6", "send Canvas startGame");
    }

    /// <summary>Both sumos bow, so the fight starts.</summary>
    protected static void Bow() { Run("send ScriptManager Player1Down", "send ScriptManager Player2Down", "wait 1"); }
}
