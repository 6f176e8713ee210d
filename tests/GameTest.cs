/*
 * Base class for the game tests. Its constructor sets the environment variables and culture before
 * it resets the engine, preferences, messenger, sound, language, ads, notifications, leaderboards
 * and random seed, so each test begins from the same static state. Because that state is static
 * and shared, the assembly attribute turns off parallel test runs. The helpers then drive the host
 * through text commands, read UI labels, collect broadcasts, send fake dive scores, and place a
 * game on a chosen dive or behind a local configuration server.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the scene the host builds, with the shared state reset.</summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        // This is set before PlayerPrefs.DeleteAll, so the preferences file that gets emptied and
        // rewritten sits in a temporary folder.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "divegame-tests"));
        // This points at a loopback port, so the configuration request at launch finds no real
        // server unless Serve points it somewhere else.
        Environment.SetEnvironmentVariable("CONFIG_SERVER_URL", "http://127.0.0.1:9");
        // This fixes number formatting and the culture-based language lookups to the invariant
        // culture, so tests that need another culture must set it themselves.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Messenger.Cleanup();
        SoundPlayer.soundOn = true;
        Localization.language = "English";
        AdRequest.noFill = false;
        // The private loaded flag is reset through reflection on the shared instance, so an
        // earlier test's loaded reward video does not carry over.
        Field(typeof(RewardBasedVideoAd), "loaded").SetValue(RewardBasedVideoAd.Instance, false);
        Prime31.EtceteraAndroid.scheduled.Clear();
        AGSLeaderboardsClient.scores.Clear();
        AGSAchievementsClient.progress.Clear();
        // The fixed seed makes random dive tasks repeat from run to run.
        UnityEngine.Random.InitState(1);
    }

    public void Dispose() { Engine.Reset(); }

    protected static FieldInfo Field(Type type, string name)
    {
        // This matches instance or static members, public or not. It returns null when there is no
        // such field, so callers then fail with a null reference.
        return type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
    }

    protected static object Get(object o, string name) { return Field(o.GetType(), name).GetValue(o); }

    protected static DiveMananger Dm { get { return DiveMananger.I; } }
    protected static GUIInteraction Gui { get { return GUIInteraction.I; } }

    protected static string Launch()
    {
        Host.Start();
        return Host.Screen();
    }

    /// <summary>Runs the commands and returns all they printed.</summary>
    protected static string Run(params string[] lines)
    {
        string all = string.Empty;
        foreach (string line in lines) all += Host.Execute(line);
        return all;
    }

    protected static string Label(string name) { return DiveScene.Ui.Find(g => g.name == name).GetComponent<UILabel>().text; }
    /// <summary>
    /// The implicit bool of Object is false for null or destroyed objects, and Find only returns
    /// active scene objects.
    /// </summary>
    protected static bool Shown(string name) { return GameObject.Find(name); }

    protected static List<T> Listen<T>(string message)
    {
        List<T> heard = new List<T>();
        // Every later broadcast of the message with a payload of type T is appended to the
        // returned list.
        Messenger.AddListener<T>(message, heard.Add);
        return heard;
    }

    /// <summary>What the diver sends at the water.</summary>
    protected static void Score(float accuracy, float entryAngle, bool mixed = false, float power = 1)
    {
        Messenger.Broadcast("DiveScored", new Diver.DiveScore(accuracy, entryAngle, mixed, power));
    }

    /// <summary>A game started from the main menu, standing on dive index, with that many attempts used.</summary>
    protected static void StartAt(int dive, int attempt = 0)
    {
        Launch();
        Run("GUI.StartClicked");
        Dm.player.currentDive = dive;
        Dm.player.attempt = attempt;
        Dm.PositionPlatformAndDiver(dive);
    }

    /// <summary>Launches with the stand-in configuration server answering value.</summary>
    protected static void Serve(string value)
    {
        // Listening on port 0 lets the system pick a free port. It is released at once so the
        // configuration server can bind to it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener server = ConfigServer.Start(port, value);
        Environment.SetEnvironmentVariable("CONFIG_SERVER_URL", "http://127.0.0.1:" + port);
        // The short wait lets the coroutine that sent the request resume and apply the answer. The
        // finally block stops the server even if launch throws.
        try { Launch(); Run("wait 0.1"); }
        finally { server.Stop(); }
    }

    protected static string Result(float accuracy, float entryAngle)
    {
        Score(accuracy, entryAngle);
        // Two seconds of waiting lets the results panel appear before its button is clicked.
        return Run("wait 2", "DiveManager.ResultsClicked");
    }
}
