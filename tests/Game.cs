using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game through the example's own start, scene and taps, with its saves in a
/// file of its own and its log kept; a test fails on any exception the engine logged.
/// </summary>
public sealed class Game : IDisposable
{
    public readonly StringWriter Log = new StringWriter();
    public Player Player;
    readonly TextWriter m_Console = Console.Out;
    readonly string m_Saves = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

    public Game(bool skipGuide = true, bool load = true)
    {
        Console.SetOut(Log);
        PlayerPrefs.FilePath = m_Saves;
        Start(skipGuide, load);
    }

    public UserBaseControls User { get { return ControlsBase<UserBaseControls>.Instance; } }

    /// <summary>A new run of the program on the same saves, on to the main scene unless load is false.</summary>
    public void Start(bool skipGuide = true, bool load = true)
    {
        Player = new Player(Log);
        Player.Start();
        if (!load) return;
        Player.Wait(3.2f);
        if (skipGuide) Do("press Canvas/Guide/Skip");
    }

    public void Do(params string[] lines)
    {
        foreach (string line in lines) Player.Run(line);
    }

    public GameObject Find(string path) { return Player.Find(path); }
    public bool Shown(string path) { return Find(path) != null && Find(path).activeInHierarchy; }
    public T Get<T>(string path) { return Find(path).GetComponent<T>(); }
    public string Text(string path) { return Get<Text>(path).text; }
    public int Tile(int id) { return MainViews.Instance.m_LocationGameObjects[id - 1].m_HomeID; }
    public int Count(string logged) { return Log.ToString().Split(logged).Length - 1; }

    /// <summary>Puts houses of these levels on tiles 1, 2, ... (0 leaves a tile empty), as the board does.</summary>
    public void Build(params int[] levels)
    {
        for (int i = 0; i < levels.Length; i++)
        {
            if (levels[i] > 0) MainViews.Instance.BuildHome(i + 1, levels[i]);
        }
        Player.Wait(Player.Frame);
    }

    public void Dispose()
    {
        Console.SetOut(m_Console);
        File.Delete(m_Saves);
        Assert.DoesNotContain("Exception", Log.ToString());
    }
}
