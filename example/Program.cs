// The start: plays the engine's part. Registers the scenes and resources, loads scene 0 and reads
// one command a line from standard input (see README). With a file argument the saved data is kept
// in that file across launches: loaded at start, saved when the app quits.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0) PlayerPrefs.UseFile(args[0]);
        Scenes.Register();
        // A phone game: the back key is the Android one.
        Application.platform = RuntimePlatform.Android;
        // A fixed seed, so that the same typed commands play the same round.
        UnityEngine.Random.InitState(1);
        SceneManager.LoadScene(0);
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Commands.Run(line)) break;
        PlayerPrefs.Save();
    }
}
