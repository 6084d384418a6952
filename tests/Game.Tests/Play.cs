// Plays the game through the example's scene builders and commands, from a fresh start.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>A first launch: empty saved data, scene 0, then frames until the login screen runs.</summary>
    public static void Start(SystemLanguage language = SystemLanguage.English)
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        UnityEngine.Random.InitState(7);
        Application.systemLanguage = language;
        Application.platform = RuntimePlatform.Android;
        CtrlModeSelManager.mCtrlMode = 0;
        SceneManager.LoadScene(0);
        Frames(3);
    }

    /// <summary>From the login screen to a running round (ad offer declined, countdown over).</summary>
    public static void StartRound()
    {
        Run("frames 15", "call MenuCanvas/LoginPanel Btn_PlayGame", "frames 63");
        Run("call MenuGameCanvas/PlayAdsPanel Btn_PlayGame", "frames 50");
    }

    /// <summary>Runs the action and returns what it logged.</summary>
    public static string Logged(Action action)
    {
        var log = new System.Text.StringBuilder();
        Action<string> old = Debug.LogHandler;
        Debug.LogHandler = s => log.AppendLine(s);
        try { action(); }
        finally { Debug.LogHandler = old; }
        return log.ToString();
    }

    public static string Text(string path) => Get<UnityEngine.UI.Text>(path).text;

    public static string State(string path) => Get<Animator>(path).currentState;

    public static void Frames(int n) => Run("frames " + n);

    public static void Run(params string[] commands)
    {
        foreach (string c in commands) Commands.Run(c);
    }

    public static GameObject Find(string path) => Engine.Find(path, true);

    public static T Get<T>(string path) => Find(path).GetComponent<T>();
}
