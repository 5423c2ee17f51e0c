/*
 * Plays the potion levels by dragging ingredient bottles onto the pot and checks the panels,
 * messages and saved bottles that follow; tests that change saved bottles open the level twice, so
 * the second load reads the changed PlayerPrefs.
 */
using System.Linq;
using Common;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WitchcraftTests : SceneTest
{
    static Bottle[] Bottles => Find<WitchcraftManager>("WitchcraftManager").bottles;

    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Drags the shown bottle of the ingredient onto the pot; the bottles are shuffled.
    /// </summary>
    static void Drop(int id)
    {
        // The id is matched among active bottles because their positions are shuffled; the
        // position is cut to whole numbers for the command.
        var at = Bottles.First(b => b.gameObject.activeSelf && b.GetId() == id).transform.position;
        Run($"drag {(int)at.x} {(int)at.y} 0 0");
    }

    [Fact]
    public void BrewingEveryIngredientWinsThePotion()
    {
        Open(5);
        Assert.Equal("Spring\nWater", Find<Image>("Ingredient1").GetComponentInChildren<Text>().text);
        Assert.Equal("Bottles/PotionOfTranquility", Find<Image>("Potion").sprite.name);
        Run("click OK");
        Drop(0);
        // Ingredient 0 is part of the recipe, so it sounds an explosion without ending the level;
        // ingredient 2 completes it.
        Assert.Contains("Sound: Explosion", output);
        Assert.False(Shown("EndPanel"));
        Drop(2);
        Run("wait 0.1");
        Assert.Equal("You got Potion of Tranquility", Find<Text>("Message").text);
        // Winning saves the potion as bottle 25 with a count of 1.
        Assert.Equal(1, PlayerPrefManager.GetBottle(25).count);
    }

    [Fact]
    public void BottlesHoldTheRecipeAndOwnedExtrasOnce()
    {
        Open(22);
        // The first Open completes levels 0 to 21; clearing bottle_0 then removes id 0, and each
        // remaining id appears once.
        PlayerPrefs.SetInt("bottle_0", 0);
        Open(22);
        Assert.Equal(new[] { 1, 15, 16, 17, 18 }, Bottles.Select(b => b.GetId()).OrderBy(id => id));
    }

    [Fact]
    public void AWrongIngredientLosesUntilReplay()
    {
        Open(5);
        Drop(1);
        Assert.True(Shown("LossPanel"));
        Run("click LossPanel/Replay", "wait 0.5");
        Assert.False(Shown("LossPanel"));
        Assert.All(Bottles, b => Assert.True(b.gameObject.activeSelf));
        Drop(0);
        Drop(2);
        Run("wait 0.1");
        Assert.True(Shown("EndPanel"));
    }

    [Fact]
    public void ABrewedPotionEndsTheLevelAtOnce()
    {
        // Opening level 6 marks level 5 complete, so level 5 then opens with its potion already
        // brewed.
        Open(6);
        Open(5);
        Assert.Equal("You have already brewed Potion of Tranquility", Find<Text>("Message").text);
        Assert.False(Shown("PanelForTwo"));
    }

    [Fact]
    public void StartedOnItsOwnTheSceneOpensTheFirstPotionLevel()
    {
        Player.Start("Scenes/Witchcraft");
        // With no level chosen the scene falls back to level 5, and with no progress Glacial Ice
        // is missing.
        Assert.Equal(5, PlayerPrefManager.selectedLevelId);
        Assert.Equal("You are missing Glacial Ice. Get it first to complete your recipe.",
            Find<MissingBottlePanel>("MissingBottlePanel").congratsText.text);
    }

    [Theory]
    [InlineData("Get", 18)]
    [InlineData("Next", 23)]
    public void AMissingIngredientIsGotOrSkipped(string button, int level)
    {
        Open(22);
        PlayerPrefs.SetInt("bottle_16", 0);
        Open(22);
        Assert.Equal("You are missing Lava. Get it first to complete your recipe.",
            Find<MissingBottlePanel>("MissingBottlePanel").congratsText.text);
        Run("click MissingBottlePanel/" + button);
        // Get leads to level 18, and Next leads to level 23, the one after 22.
        Assert.Equal(level, PlayerPrefManager.selectedLevelId);
    }
}
