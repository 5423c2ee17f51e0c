using System.Collections.Generic;
using Common;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new player's progress and collects what the game logs and plays. The
/// engine is static, so tests run one at a time.
/// </summary>
public abstract class SceneTest
{
    protected readonly List<string> output = new List<string>();

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        LevelSelectPanel.LevelIdToShow = -1;
        Engine.output = output.Add;
    }

    /// <summary>
    /// Opens a level as the level select does, with the levels before it completed.
    /// </summary>
    protected void Open(int levelId)
    {
        Player.Start("Scenes/MainMenu");
        for (int i = 0; i < levelId; i++) PlayerPrefManager.CompleteLevel(i);
        PlayerPrefManager.LoadLevelById(levelId, true);
        Engine.Frame();
        Engine.Frame();
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Player.Command(command);
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
