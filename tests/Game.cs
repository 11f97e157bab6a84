// Test helper: a fresh start of the Player in its own saved-data folder; fails on any exception the
// game's messages threw, as Unity's console would show them.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game : IDisposable
{
    public readonly string dataPath = Path.Combine(Path.GetTempPath(), "DungeonCardsTests", Guid.NewGuid().ToString());
    public readonly StringWriter output = new StringWriter();
    public Player player;

    public Game()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
    }

    public Player Start()
    {
        player = new Player(output);
        return player;
    }

    // the output of these commands only
    public string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands)
        {
            player.Execute(command);
        }
        return output.ToString();
    }

    public MenuManager Menu { get { return player.menuManager; } }

    public string Text(GameObject go) { return go.GetComponent<TextMesh>().text; }

    public void Dispose()
    {
        Assert.Empty(Host.exceptions);
        Directory.Delete(dataPath, true);
    }
}
