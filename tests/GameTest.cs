/*
 * Base class for every test: the constructor resets the engine and the GameSignalManager
 * singleton, sets the platform to Android and routes Console output into log. That routing lets
 * engine and plugin log lines be asserted. Start builds the root scene and records, in heard, only
 * the event types the caller names. The static properties reach the first MVCS context's
 * dispatcher and bindings.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean engine on an Android phone, as the game starts.</summary>
public abstract class GameTest
{
    protected readonly List<IEvent> heard = new List<IEvent>();
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Clear();
        Application.platform = RuntimePlatform.Android;
        System.Console.SetOut(log);
    }

    protected static void Clear()
    {
        Engine.Clear();
        // Nulling the private static instance keeps flags and counters set by one test out of the
        // next.
        typeof(GameSignalManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    protected void Start(params string[] listenTo)
    {
        Scenes.Root();
        foreach (string e in listenTo) Dispatcher.AddListener(e, (IEvent evt) => heard.Add(evt));
    }

    protected static IEventDispatcher Dispatcher { get { return MVCSContext.firstContext.dispatcher; } }
    protected static Model Model { get { return MVCSContext.firstContext.injectionBinder.GetInstance<Model>(); } }
    protected static GameSignalManager Signals { get { return GameSignalManager.getInstance(); } }

    protected IEvent Heard(string type)
    {
        // Returns the first heard event of that type, or null when none arrived.
        return heard.Find(e => type.Equals(e.type));
    }

    /// <summary>Main with its managers, its ads loaded, then PlayScene as the map screen loads it.</summary>
    protected GameObject PlayMenu()
    {
        Scenes.MainScreen();
        // Waiting 2.5 s lets the ads load before PlayScene starts.
        Scenes.Frames(2.5f);
        SceneManager.LoadScene("PlayScene");
        return Scenes.PlayMenu();
    }
}
