/*
 * Plays the star-untangling scene: stars are dragged and bombs dropped on stars. The tests check
 * which lines are marked as crossing, the sounds printed to the output, the tutorial hints and
 * panels, and what Replay puts back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ConstellationTests : SceneTest
{
    /// <summary>
    /// False for a destroyed or an inactive object alike, since GameObject.Find skips both.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Only output lines exactly equal to "Sound: " plus the name are counted.
    /// </summary>
    int Sounds(string name) => output.Count(line => line == "Sound: " + name);

    [Fact]
    public void BombTutorialIsUntangledToTheWin()
    {
        Open(6);
        Run("drag 0 -250 -200 300");
        Assert.False(Shown("Star_0"));
        Assert.Equal("Well done! Now move another Star to untangle the lines.", Find<Text>("Hint").text);
        Run("drag 0 300 100 -250", "wait 0.5");
        Assert.True(Shown("EndPanel"));
        Assert.False(Shown("TutorialPanel"));
    }

    [Fact]
    public void CrossingLinesAreMarkedAndSoundOnlyWhenACrossingStarts()
    {
        Open(1);
        // Star_0's lines go to stars 1, 2, 2 and 3: only those to star 2 cross the line from 1 to
        // 3; the others only meet lines at their shared stars.
        Assert.Equal(new[] { false, true, true, false }, Find<Star>("Star_0").edges.Select(e => e.isIntersecting));
        // The crossing present when the level opens plays the sound once. Moving a star while the
        // crossing lasts adds none; only the second drag, which starts a crossing, brings the
        // count to 2.
        Assert.Equal(1, Sounds("Intersection"));
        Run("drag 200 150 200 100");
        Assert.Equal(1, Sounds("Intersection"));
        Run("drag 200 100 -100 -100");
        Assert.Equal(2, Sounds("Intersection"));
    }

    [Fact]
    public void BombDestroysOneStarPerDropAndHidesOnceDrained()
    {
        Open(6);
        Run("drag 0 300 -140 300", "drag 0 -250 -170 300");
        Assert.False(Shown("Star_0"));
        // Destroying Star_0 disables its line instead of removing the line object.
        Assert.False(Find<LineRenderer>("Line0").enabled);
        Assert.True(Shown("Star_1"));
        Assert.Equal(1, Sounds("Explosion"));
        // The bomb's sprite is hidden at once, and the object itself is gone only after the
        // one-second wait.
        Assert.False(Find<SpriteRenderer>("Bomb_0").enabled);
        Run("wait 1");
        Assert.False(Shown("Bomb_0"));
    }

    [Fact]
    public void BombWithPowerLeftShowsAgainAfterTheExplosion()
    {
        Open(6);
        // A power of 2 leaves the bomb a use after its first explosion, so it is shown again.
        Find<Bomb>("Bomb_0").bombPower = 2;
        Run("drag 0 -250 -200 300", "wait 1");
        Assert.False(Shown("Star_0"));
        Assert.True(Shown("Bomb_0") && Find<SpriteRenderer>("Bomb_0").enabled);
    }

    [Fact]
    public void PickingAnotherObjectEndsTheTutorial()
    {
        Open(1);
        Run("drag 200 150 200 100", "wait 0.5");
        Assert.False(Shown("TutorialPanel") || Shown("MoveTarget") || Shown("DraggingHint(Clone)"));
    }

    [Fact]
    public void WinStopsTheStarsUntilReplay()
    {
        Open(1);
        // The first drag wins the level. After that, dragging Star_1 leaves it at (200, 150) until
        // Replay.
        Run("drag 0 360 50 0", "drag 200 150 300 300");
        Assert.Equal(new Vector3(200, 150), Find<Star>("Star_1").transform.position);
        Run("click Replay", "drag 200 150 300 300");
        Assert.Equal(new Vector3(300, 300), Find<Star>("Star_1").transform.position);
    }

    [Fact]
    public void ReplayRestoresStarsLinesBombAndTutorial()
    {
        Open(6);
        Run("drag 0 -250 -200 300", "drag 200 300 250 350", "wait 1", "click Replay");
        Assert.Equal(new Vector3(-200, 300), Find<Star>("Star_0").transform.position);
        Assert.True(Find<LineRenderer>("Line0").enabled);
        Assert.Equal(new Vector3(200, 300), Find<LineRenderer>("Line6").GetPosition(0));
        Assert.Equal(new Vector3(0, -250), Find<Transform>("Bomb_0").position);
        Assert.True(Find<SpriteRenderer>("Bomb_0").enabled);
        Assert.StartsWith("This constellation", Find<Text>("Hint").text);
        Assert.Equal(new Vector3(-200, 300), Find<Transform>("MoveTarget").position);
    }
}
