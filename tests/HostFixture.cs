using System.IO;
using UnityEngine;

/// <summary>A fresh engine and host for each test: empty saved values, no objects, time at zero.
/// The engine is one per process, so the tests run one at a time.</summary>
public abstract class HostTest
{
    protected readonly StringWriter Log = new StringWriter();
    protected readonly Host Host;

    protected HostTest()
    {
        System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", null);
        Engine.Reset();
        GameConstants.Reset();
        // The game's own statics that a screen leaves for the next one.
        StoreScene.CallbackLevelName = "Mainmenu2";
        LevelSelectionScript.requiredWeaponState = NewControl.WeaponState.None;
        Host = new Host(Log);
    }

    /// <summary>Runs host commands, one a line.</summary>
    protected void Run(params string[] lines) { foreach (string l in lines) Host.Execute(l); }
    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static bool Active(string name) { return Find(name) != null; }
    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
    protected static string Scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }

    /// <summary>Sets saved values (pref lines), then starts the mission (GamePlayNew2).</summary>
    protected void Mission(params string[] prefs)
    {
        Run(prefs);
        Host.Load("GamePlayNew2");
    }
}
