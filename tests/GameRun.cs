using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game afresh as the host does, with PlayerPrefs in a folder of the tests' own.</summary>
static class GameRun {
    static readonly string strPrefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    /// <summary>Boots Title with the PlayerPrefs given (int or string values) and runs its opening.</summary>
    public static void Boot(params object[] prefs) {
        Fresh(prefs);
        Host.Run(1.5f);
    }

    /// <summary>Loads Title afresh with the PlayerPrefs given, before its first frame.</summary>
    public static void Fresh(params object[] prefs) {
        Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", strPrefs);
        Directory.CreateDirectory(strPrefs);
        File.WriteAllText(Path.Combine(strPrefs, "playerprefs.txt"), "");
        if (Directory.Exists(Path.Combine(strPrefs, "cache"))) Directory.Delete(Path.Combine(strPrefs, "cache"), true);
        for (int i = 0; i < prefs.Length; i += 2) File.AppendAllText(Path.Combine(strPrefs, "playerprefs.txt"), prefs[i] + "\t" + prefs[i + 1] + "\n");
        Host.Start("Title");
    }

    /// <summary>Loads a scene the way the game does, through AppManager and Load.</summary>
    public static void Go(string scene) {
        AppManager.instance.strLoadScene = scene;
        AppManager.instance.setMoveScene("Load");
        Host.Run(0.1f);
    }

    public static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>Boots, then loads the Game scene on stage n, as OP's end (stage 1) or Title does.</summary>
    public static StgBase Stage(int n, params object[] prefs) {
        GameRun.Boot(prefs);
        AppManager.instance.iChallengeStgNum = n;
        GameRun.Go("Game");
        return GameRun.Get<StgBase>("SceneManager");
    }

    /// <summary>Boots, then starts stage n from the stage select, as a player does.</summary>
    public static void FromStgSelect(int n, params object[] prefs) {
        Boot(prefs);
        Host.Send("SceneManager", "nextScene", "StgSelect");
        Host.Run(2.2f);
        Host.Send("SceneManager", "startStg", n.ToString());
        Host.Run(2.2f);
        Assert.Equal("Game", Host.Scene);
    }

    public static void Tap(params string[] names) {
        foreach (string s in names) Assert.True(Host.Tap(s), s);
    }

    /// <summary>Lets the row finish typing, then taps the talk.</summary>
    public static void Talk(int rows = 1) {
        for (int i = 0; i < rows; i++) { Host.Run(2f); Tap("TalkTap"); }
    }

    public static string Label { get { return GameRun.Get<UILabel>("TalkLabel").text; } }

    public static object Field(StgBase stg, string name, object value = null) {
        FieldInfo f = typeof(StgBase).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
        if (value != null) f.SetValue(stg, value);
        return f.GetValue(stg);
    }

    public static void AssertGameOver() {
        Assert.Equal("GameOver", Host.Scene);
    }
}
