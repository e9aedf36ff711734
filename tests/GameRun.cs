using System;
using System.IO;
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
}
