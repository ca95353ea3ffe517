/*
 * Starts the game the way the example host does, from scene 0 with the data in data/, and drives
 * it with the host's own input. The engine stand-in keeps static state, so tests run one at a
 * time, each with its own PlayerPrefs file.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    private readonly string prefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.platform = RuntimePlatform.Android;
        TutorialSceneControlroller.UserByPassTutorial = false;
        AdControler.IsBannerAdShowing = false;
        Player.Reset();
    }

    public void Dispose()
    {
        Player.Reset();
        File.Delete(prefsFile);
    }

    /// <summary>Runs typed commands, each of which must find what it acts on.</summary>
    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.Equal(string.Empty, Host.Run(command));
        }
    }

    /// <summary>Launches and goes from the splash through home, level selection and tutorial to the level.</summary>
    protected static void PlayLevel(int number)
    {
        Host.Start(false);
        Run("wait 2", "click Play", "wait 0.5", "click Level" + number, "wait 0.5", "click Play", "wait 2.5");
    }

    /// <summary>What `show` prints after "label: ", or null.</summary>
    protected static string Shown(string label)
    {
        string line = Host.Show().Split('\n').FirstOrDefault(item => item.StartsWith(label + ": "));
        return line?.Substring(label.Length + 2);
    }

    /// <summary>The grid's rows as `show` prints them.</summary>
    protected static string[] Grid()
    {
        return Host.Show().Split('\n').Where(line => line.StartsWith("  ")).Select(line => line.Trim()).ToArray();
    }

    protected static T Find<T>()
    {
        return Object.FindObjectsOfType<T>().FirstOrDefault();
    }

    protected static bool Played(AudioClipName clipName)
    {
        return AudioPlayerController.Instance.PlayingAudioSourceList.Any(source => source.AudioClipInfo.AudioClipName == clipName);
    }

    /// <summary>What the action prints on standard output (Debug.Log).</summary>
    protected static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return writer.ToString();
    }
}
