// Test helper: a fresh start of the Player in its own saved-data folder; fails on any exception the
// game's messages threw, as Unity's console would show them.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Environment variables, the static card object list and Host.exceptions are shared by the whole
/// process, so the assembly runs its tests one at a time.
/// </summary>
public class Game : IDisposable
{
    /// <summary>
    /// Each Game gets its own folder, so no test reads another's saves. Dispose deletes it.
    /// </summary>
    public readonly string dataPath = Path.Combine(Path.GetTempPath(), "DungeonCardsTests", Guid.NewGuid().ToString());
    public readonly StringWriter output = new StringWriter();
    public Player player;

    public Game()
    {
        // This is set before Seed or Start, so the seeded save and the Player's later load use the
        // same folder.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
    }

    // saved progress of a player who has launched the game before, changed as the test needs
    public Game Seed(Action<GameAndCharacterData> change)
    {
        GameAndCharacterData data = new GameAndCharacterData();
        data.firstLaunch = false;
        data.showTutorial = false;
        change(data);
        data.SaveData();
        return this;
    }

    public Player Start()
    {
        // The writer and folder are kept across Start calls, so a second Start reads what the
        // first one saved, like a relaunch.
        player = new Player(output);
        return player;
    }

    // the output of these commands only
    public string Run(params string[] commands)
    {
        // The writer lives as long as the Game, so it is cleared here to hold only this call's
        // output.
        output.GetStringBuilder().Clear();
        foreach (string command in commands)
        {
            player.Execute(command);
        }
        return output.ToString();
    }

    public MenuManager Menu { get { return player.menuManager; } }

    public GameAndCharacterData Data { get { return player.menuManager.gameAndCharacterData; } }
    public string Text(GameObject go) { return go.GetComponent<TextMesh>().text; }
    public string Sprite(GameObject go) { return go.GetComponent<SpriteRenderer>().sprite?.name; }
    /// <summary>
    /// The table is indexed by text code, then by language, so the result follows the current
    /// language.
    /// </summary>
    public string Translation(int code) { return Menu.translationData.translationsArray[code, Data.languageID]; }

    public void Dispose()
    {
        // Fails the test if Host recorded any exception thrown while messages were handled.
        Assert.Empty(Host.exceptions);
        Directory.Delete(dataPath, true);
    }
}
