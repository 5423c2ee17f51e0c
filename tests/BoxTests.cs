/*
 * Plays the sliding-block scene through drag, wait and click commands. The tests check which cells
 * the blocks end on, whether the end panel shows, and what progress and output the level leaves.
 * Blocks() turns the Box's block children into grid cells, so each result reads as one string.
 */
using System.Linq;
using Common;
using Play;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BoxTests : SceneTest
{
    /// <summary>
    /// Each block's first cell as column and row; cells are 100 wide from (-300, 300).
    /// </summary>
    static string Blocks()
    {
        var box = GameObject.Find("Box").transform;
        // Cell centres lie 100 apart, the first at (-250, 250). A block at (-50, -50) reads (-50 +
        // 250) / 100 = 2 and (250 + 50) / 100 = 3, so "2,3". Children without a BoxBlock are left
        // out.
        return string.Join(" ", Enumerable.Range(0, box.childCount).Select(box.GetChild)
            .Where(t => t.GetComponent<BoxBlock>() != null)
            .Select(t => (t.position.x + 250) / 100 + "," + (250 - t.position.y) / 100));
    }

    /// <summary>
    /// GameObject.Find skips inactive and destroyed objects, so this is true only while the end
    /// panel is live and active.
    /// </summary>
    static bool Won => GameObject.Find("EndPanel") != null;

    [Fact]
    public void TutorialIsFollowedToTheWinOnTheExit()
    {
        Open(0);
        Run("drag -50 -250 150 -250", "drag -50 150 -50 -50");
        Assert.False(Won);
        Run("drag -250 50 250 50", "wait 0.1");
        Assert.Equal("2,3 5,2 4,5", Blocks());
        Assert.True(Won);
        Assert.Equal(LevelState.Status.Completed, PlayerPrefManager.GetLevel(0).status);
        Assert.Contains("Sound: BoxDragging", output);
    }

    [Theory]
    [InlineData(100)]
    [InlineData(101)]
    [InlineData(102)]
    [InlineData(103)]
    public void LevelThatBreaksTheFormatIsRefused(int file)
    {
        Player.Start("Scenes/MainMenu");
        LevelParams.Instance().levelIndex = file;
        SceneManager.LoadScene("Scenes/Box");
        Engine.Frame();
        Assert.Contains("Error: Error loading level: " + file, output);
        // A refused level builds no blocks, so the list is empty.
        Assert.Equal("", Blocks());
    }

    [Fact]
    public void TargetOnALeftExitStillHoldsItsCellInTheGrid()
    {
        Player.Start("Scenes/MainMenu");
        LevelParams.Instance().levelIndex = 104;
        SceneManager.LoadScene("Scenes/Box");
        Engine.Frame();
        Run("drag -150 50 -350 50", "wait 0.1");
        Assert.True(Won);
        Run("drag -250 250 -250 -250");
        // The target ends at column -1, left of the grid, and the drag down column 0 leaves that
        // block at 0,0.
        Assert.Equal("0,0 -1,2", Blocks());
    }

    [Fact]
    public void BlockStopsAtAnotherBlockAndAtTheWall()
    {
        Open(7);
        Run("drag 50 250 -250 250");
        Assert.Contains(" 2,0 ", Blocks());
        Run("drag -50 250 300 250");
        Assert.Contains(" 4,0 ", Blocks());
        Run("drag 250 -250 250 -500");
        Assert.EndsWith(" 5,4", Blocks());
    }

    [Fact]
    public void TutorialMovesOnlyItsBlockAndAdvancesOnTheExactCell()
    {
        Open(0);
        var start = Blocks();
        Run("drag -250 50 -150 50", "drag -50 150 -50 -50");
        Assert.Equal(start, Blocks());
        Run("drag -50 -250 50 -250", "drag -50 150 -50 -50");
        Assert.Equal("2,1 0,2 3,5", Blocks());
        Run("drag 50 -250 150 -250", "drag -50 150 -50 -50");
        Assert.Equal("2,3 0,2 4,5", Blocks());
    }

    [Fact]
    public void ReplayPutsBlocksAndGridBack()
    {
        Open(7);
        var start = Blocks();
        Run("drag 50 250 150 250", "drag 50 150 50 250", "click Replay");
        Assert.Equal(start, Blocks());
        Run("drag 50 150 50 250");
        Assert.Equal(start, Blocks());
    }
}
