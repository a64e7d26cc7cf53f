/*
 * Gives every game test a cleared Host scene, Random seeded to 7 so runs repeat, and a list of
 * Unity log messages from which Won, Lost and other checks are read. The constructor subscribes
 * Record to the log event and Dispose removes it. The assembly attribute runs tests one at a time
 * because the scene, Random state and log event are shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the game tests: a clear scene, a seeded Random, and the log lines of the game.
/// </summary>
public abstract class Play : IDisposable
{
    /// <summary>
    /// Holds message text only, in arrival order. Record drops the stack trace and the log type.
    /// </summary>
    protected readonly List<string> log = new List<string>();

    protected Play()
    {
        // The scene is cleared before seeding and subscribing, so each test starts from the same
        // state.
        Host.Clear();
        UnityEngine.Random.InitState(7);
        Application.logMessageReceived += Record;
    }

    void Record(string message, string stackTrace, LogType type) { log.Add(message); }

    public void Dispose()
    {
        // Unsubscribing stops this test's list from growing during later tests.
        Application.logMessageReceived -= Record;
        Host.Clear();
    }

    /// <summary>
    /// The outcome is read from the exact messages "die(1)" and "die(0)".
    /// </summary>
    protected bool Won => log.Contains("die(1)");
    protected bool Lost => log.Contains("die(0)");

    protected static void Tap(GameObject target) { Host.Tap(target.transform.position); }

    protected static GameObject Find(string path) => Program.FindObject(path);

    protected static IEnumerable<GameObject> Named(string name) => Host.Roots.Where(g => g.name == name && g.activeSelf);

    /// <summary>
    /// Counts the active children of "Lives", so each hidden child is a lost life.
    /// </summary>
    protected static int Lives => Find("Lives").transform.Cast<Transform>().Count(h => h.gameObject.activeSelf);
}
