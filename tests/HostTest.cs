using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host afresh for each test, as a first launch, and drives it with its commands.</summary>
public abstract class HostTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected HostTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        GameManager.CounterFailed = 0;
        Host.Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>Runs the lines and returns what they printed.</summary>
    protected string Run(params string[] lines)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string line in lines)
        {
            Host.Command(line);
        }
        return output.ToString().Substring(from);
    }

    protected static GameObject Find(string name)
    {
        return Engine.Active().FirstOrDefault(g => g.name == name);
    }

    protected static bool Shown(string name)
    {
        return Find(name) != null;
    }

    protected static T Get<T>(string name) where T : Component
    {
        return Find(name).GetComponent<T>();
    }

    /// <summary>Picks level n from the menu, with the levels up to it unlocked, and runs frames until the game scene is loaded.</summary>
    protected void Level(int n)
    {
        PlayerPrefs.SetInt("LevelsCompleted", n + 1);
        SceneManager.LoadScene(0);
        Run("click Play", "click LvlBtn" + n);
        for (int frame = 0; frame < 20 && SceneManager.GetActiveScene().name != "Game"; frame++)
        {
            Run("wait 0.1");
        }
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }
}
