using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a new, empty PlayerPrefs file: a first launch.</summary>
public abstract class Fresh
{
    protected readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");

    protected Fresh()
    {
        Environment.SetEnvironmentVariable("GAME_PLAYERPREFS", PrefsPath);
    }

    /// <summary>What the game logs while the action runs.</summary>
    internal static string Log(Action run)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            run();
        }
        finally
        {
            Console.SetOut(old);
        }
        return log.ToString();
    }
}
