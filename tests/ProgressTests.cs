/*
 * Checks how winning and completing levels is saved and what loads next. This covers the bottle
 * award, opened levels, the level select page and the next-level choices. Through a separate play
 * process, it also checks that saved progress lasts from one run to the next.
 */
using System;
using System.Diagnostics;
using System.IO;
using Common;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTests : SceneTest
{
    /// <summary>
    /// The box tutorial's winning moves, one per line. They are used both split into commands and
    /// as standard input for the play process.
    /// </summary>
    const string BoxTutorial = "drag -50 -250 150 -250\ndrag -50 150 -50 -50\ndrag -250 50 250 50\nwait 0.1\n";

    static string Load(Action load)
    {
        load();
        Engine.Frame();
        // One frame lets the requested load happen. The result reads like "Scenes/Transfusion 2":
        // scene, then selected level.
        return Engine.sceneName + " " + PlayerPrefManager.selectedLevelId;
    }

    [Fact]
    public void WonLevelShowsItsBottleOpensTheNextAndNextLoadsIt()
    {
        Open(0);
        Run(BoxTutorial.Split('\n'));
        Assert.Equal("You got Glacial Ice", Find<Text>("Message").text);
        Assert.Equal("Bottles/GlacialIce", Find<Image>("Bottle").sprite.name);
        Assert.Equal(1, PlayerPrefManager.GetBottle(0).count);
        Run("click Next");
        Assert.Equal("Scenes/Constellation 1", Engine.sceneName + " " + PlayerPrefManager.selectedLevelId);
        Run("click Menu");
        Assert.True(Find<Button>("Level_2_Button").interactable);
        Assert.True(GameObject.Find("Level_1_Button").transform.Find("Checkmark").gameObject.activeSelf);
    }

    [Fact]
    public void MenuOpensTheLevelSelectOnTheLevelsPage()
    {
        Open(13);
        Run("click Menu");
        Assert.Equal(0, Find<Transform>("Pages").GetChild(1).localPosition.x);
    }

    [Fact]
    public void CompletingALevelOpensTheNextAndAwardsItsBottleOnce()
    {
        PlayerPrefManager.CompleteLevel(3);
        PlayerPrefManager.CompleteLevel(3);
        Assert.Equal(1, PlayerPrefManager.GetBottle(LevelList.Levels(3).bottleId).count);
        // A second CompleteLevel(3) adds no second bottle; five levels are open afterwards.
        Assert.Equal(5, PlayerPrefManager.openLevelCount);
        Assert.Equal(LevelState.Status.Completed, PlayerPrefManager.GetLevel(3).status);
    }

    [Fact]
    public void NextLevelHopsOverCompletedLevelsAndOpensWhenAsked()
    {
        Player.Start("Scenes/MainMenu");
        PlayerPrefManager.CompleteLevel(0);
        PlayerPrefManager.CompleteLevel(1);
        PlayerPrefManager.CompleteLevel(3);
        // With levels 0, 1 and 3 completed, hopping passes over completed levels and lands on 2.
        // From level 0, true as the first argument does the same, while false simply takes level
        // 1.
        Assert.Equal("Scenes/Transfusion 2", Load(PlayerPrefManager.LoadNextLevelWithHops));
        PlayerPrefManager.selectedLevelId = 0;
        Assert.Equal("Scenes/Transfusion 2", Load(() => PlayerPrefManager.LoadNextLevel(true, false)));
        PlayerPrefManager.selectedLevelId = 0;
        Assert.Equal("Scenes/Constellation 1", Load(() => PlayerPrefManager.LoadNextLevel(false, false)));
        PlayerPrefManager.selectedLevelId = 7;
        // Level 8 is not open yet, so without opening the selection stays on 7. True as the second
        // argument opens 8 and loads it.
        Assert.Equal("Scenes/Constellation 7", Load(() => PlayerPrefManager.LoadNextLevel(false, false)));
        Assert.Equal("Scenes/Transfusion 8", Load(() => PlayerPrefManager.LoadNextLevel(false, true)));
        Assert.Equal(LevelState.Status.Available, PlayerPrefManager.GetLevel(8).status);
        PlayerPrefManager.selectedLevelId = 38;
        // From level 38 the call ends on the rebirth menu rather than on a level scene.
        Load(() => PlayerPrefManager.LoadNextLevel(false, true));
        Assert.NotNull(GameObject.Find("RebirthMenu"));
    }

    [Fact]
    public void ProgressLastsToTheNextRunOfPlay()
    {
        // A fresh temp folder, used as the working directory, gives both play runs the same place
        // for saved progress.
        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        string Play(string scene, string commands)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "play.dll") + " " + scene)
            {
                WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true
            };
            using var play = Process.Start(start);
            play.StandardInput.Write(commands);
            // Closing input ends the command stream. Output is read to its end before WaitForExit,
            // so the child never waits on a full pipe.
            play.StandardInput.Close();
            var shown = play.StandardOutput.ReadToEnd();
            play.WaitForExit();
            return shown;
        }
        Play("Scenes/Box", BoxTutorial);
        var shown = Play("Scenes/MainMenu", "click Levels\nshow\n");
        Assert.Contains("Level_1_Button/Checkmark", shown);
        // After the first run's win, Level 2's button is listed as a button.
        Assert.Matches(@"Level_2_Button \(.*\) \[button\]", shown);
        Directory.Delete(folder, true);
    }
}
