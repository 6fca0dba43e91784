// Boots the game as the start does, PlayerPrefs in a temporary folder; tests run one at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base for the game tests. The constructor points GAME_DATA_PATH at a new temporary folder,
/// subscribes to the log, then boots. Reboot uses reflection to clear every direct
/// Singleton&lt;&gt; subclass's instance and the Scheduler lists, then boots the scene again.
/// Dispose unsubscribes, resets the engine loop and deletes the folder. The helpers run commands,
/// move time forward, capture console output and read private fields.
/// </summary>
public abstract class GameTest : IDisposable
{
    const BindingFlags Statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    protected readonly List<string> Errors = new List<string>();
    /// <summary>
    /// xUnit makes a new instance for each test, so a new GUID gives each test its own prefs
    /// folder.
    /// </summary>
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        // Subscribing before the first Reboot lets errors logged during boot reach Errors.
        Application.logMessageReceived += OnLog;
        Reboot();
    }

    // A new run of the program: fresh singletons and scene, the same PlayerPrefs file.
    protected void Reboot()
    {
        foreach (Type t in typeof(Main).Assembly.GetTypes())
        {
            // Only types whose direct base is Singleton<> are reset, by clearing that base's
            // static _instance.
            if (t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>))
                t.BaseType.GetField("_instance", Statics).SetValue(null, null);
        }
        foreach (string list in new[] { "_timeSchedulers", "_updators" })
            ((IList)FindField(typeof(Scheduler), list).GetValue(Scheduler.Instance)).Clear();
        Purchaser_Google.OwnedForTest.Clear();
        MenuState.OpenLevelUI = false;
        Application.platform = RuntimePlatform.Android;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Boot.Scene();
    }

    static FieldInfo FindField(Type type, string name)
    {
        // GetField with Instance does not return private fields declared on a base class, so each
        // base type is searched in turn.
        for (; type != null; type = type.BaseType)
        {
            FieldInfo f = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null)
                return f;
        }
        return null;
    }

    void OnLog(string message, string stackTrace, LogType type)
    {
        // Warnings and plain logs are ignored; only errors and exceptions are recorded.
        if (type == LogType.Error || type == LogType.Exception)
            Errors.Add(message);
    }

    // Runs a command of the start (click, touch, key, wait, call ...), then a frame, as the start does.
    protected static void Run(string command)
    {
        Program.Run(command);
        EngineLoop.Step();
    }

    protected static void Wait(float seconds)
    {
        EngineLoop.Run(seconds);
    }

    // What the game printed while a ran.
    protected static string Output(Action a)
    {
        TextWriter old = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        // finally puts Console.Out back even when a throws.
        try { a(); } finally { Console.SetOut(old); }
        return w.ToString();
    }

    protected static bool Showing(string name)
    {
        return UIManager.Instance.IsTheUIShowing(name);
    }

    protected static GameObject Find(string path)
    {
        return GameObject.Find(path);
    }

    protected static T Field<T>(object target, string name)
    {
        return (T)FindField(target.GetType(), name).GetValue(target);
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        EngineLoop.Reset();
        // DirectoryNotFoundException is an IOException, so a missing folder or a file still held
        // open does not fail the test.
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }
}
