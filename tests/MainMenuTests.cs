/*
 * Drives the main menu scene through its panel buttons and its level buttons, which follow saved
 * progress. It also checks the level page chosen on opening and the wheel, which turns by itself,
 * follows drags and opens slots by passed owls. Progress is set through PlayerPrefManager or
 * PlayerPrefs before or during Player.Start.
 */
using System.Linq;
using Common;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : SceneTest
{
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Buttons are numbered one above the level index. level_5 in PlayerPrefs drives
    /// Level_6_Button, and the completed levels 0 and 1 put checkmarks on Level_1_Button and
    /// Level_2_Button.
    /// </summary>
    static Button LevelButton(int level) => Find<Button>("Level_" + level + "_Button");

    [Fact]
    public void MenuButtonsShowTheirPanelsAndLoadLevels()
    {
        Player.Start("Scenes/MainMenu");
        Assert.True(Shown("MainMenu") && Shown("Owl") && Shown("ClickingHand") && Shown("Wheel"));
        // The analytics user id is kept so it can be compared after the menu is loaded again.
        var userId = Amplitude.Instance.userId;
        Assert.NotNull(userId);
        Assert.False(AdManager.instance.isBannerShown);
        Run("click Levels");
        Assert.Equal(new[] { false, true, false, false }, new[] { "MainMenu", "LevelsMenu", "Owl", "Wheel" }.Select(Shown));
        Run("click Back", "click About");
        Assert.True(Shown("AboutMenu") && !Shown("MainMenu") && !Shown("Owl"));
        Run("click Back", "click Rebirth");
        Assert.True(Shown("RebirthMenu") && Shown("Owl") && !Shown("ClickingHand"));
        Run("click Back");
        PlayerPrefManager.CompleteLevel(0);
        Run("click Play");
        Assert.Equal("Scenes/Constellation", Engine.sceneName);
        Assert.Equal(1, PlayerPrefManager.selectedLevelId);
        // Engine.Frame lets the requested load take effect before the check.
        MainMenuManager.Load(MenuId.Main);
        Engine.Frame();
        Assert.Equal(userId, Amplitude.Instance.userId);
        PlayerPrefManager.selectedLevelId = 0;
        Run("click Continue");
        Assert.Equal("Scenes/Box", Engine.sceneName);
        Assert.True(Shown("TargetBlock(Clone)"));
    }

    [Fact]
    public void LevelButtonsFollowProgress()
    {
        PlayerPrefManager.CompleteLevel(0);
        PlayerPrefManager.CompleteLevel(1);
        PlayerPrefs.SetInt("level_5", (int)LevelState.Status.Available);
        Player.Start("Scenes/MainMenu");
        Run("click Levels");
        Assert.Equal(new[] { true, true, true, false, false, true, false }, Enumerable.Range(1, 7).Select(i => LevelButton(i).interactable));
        Assert.Equal(new[] { true, true, false }, Enumerable.Range(1, 3).Select(i => LevelButton(i).transform.Find("Checkmark").gameObject.activeSelf));
        Run("click Level_4_Button");
        // Level_4_Button is not interactable, so clicking it leaves the menu as it was.
        Assert.Equal("Scenes/MainMenu", Engine.sceneName);
        Run("click Level_6_Button");
        Assert.Equal("Scenes/Witchcraft", Engine.sceneName);
        Run("click Menu", "click Level_3_Button");
        Assert.Equal("Scenes/Transfusion", Engine.sceneName);
        Assert.Equal(0, LevelParams.Instance().levelIndex);
    }

    [Fact]
    public void PageShownIsTheRequestedOnceThenTheLastPlayed()
    {
        int SelectedPage()
        {
            var icons = GameObject.Find("PageIndicators").transform;
            // The selected page is the one indicator whose sprite is named PageSelected.
            return Enumerable.Range(0, icons.childCount).Single(i => icons.GetChild(i).GetComponent<Image>().sprite.name == "PageSelected");
        }
        PlayerPrefManager.selectedLevelId = 30;
        LevelSelectPanel.LevelIdToShow = 13;
        Player.Start("Scenes/MainMenu");
        Run("click Levels");
        // LevelIdToShow (13) wins on the first opening and puts page 1 centred at x 0. Reopening
        // falls back to the last played level, 30, on page 2.
        Assert.Equal(1, SelectedPage());
        Assert.Equal(0, Find<Transform>("Pages").GetChild(1).localPosition.x);
        Run("click Back", "click Levels");
        Assert.Equal(2, SelectedPage());
    }

    [Fact]
    public void WheelTurnsByItselfAndFollowsADragWithButtonsUpright()
    {
        Player.Start("Scenes/MainMenu");
        var wheel = GameObject.Find("Wheel").transform;
        Run("wait 1");
        // One second of turning by itself gives between 1 and 2 degrees.
        Assert.InRange(wheel.eulerAngles.z, 1, 2);
        Run("drag 600 -1200 0 -600");
        Assert.InRange(wheel.eulerAngles.z, 90, 95);
        // Each button on the wheel keeps a world z angle of 0, to three decimals, while the wheel
        // turns.
        Assert.All(Enumerable.Range(0, wheel.childCount), i => Assert.Equal(0, wheel.GetChild(i).rotation.eulerAngles.z, 3));
    }

    [Fact]
    public void WheelSlotsAreOpenedUpToThePassedOwlCount()
    {
        for (int i = 0; i < 7; i++) PlayerPrefManager.CompleteLevel(i);
        Player.Start("Scenes/MainMenu");
        Assert.Equal(2, OwlManager.GetPassedOwlCount());
        var wheel = GameObject.Find("Wheel").transform;
        // An open slot is read from a full red channel in the button's normal colour.
        var opened = Enumerable.Range(0, wheel.childCount).Select(i => wheel.GetChild(i).GetComponent<Button>().colors.normalColor.r == 1);
        // Completing levels 0 through 6 passes two owls, and three slots are open, one more than
        // that count.
        Assert.Equal(new[] { true, true, true, false, false }, opened.Take(5));
    }
}
