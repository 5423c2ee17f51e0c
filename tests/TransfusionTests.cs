/*
 * Plays the jar levels through drag, click and wait commands, then reads back each jar's amount,
 * the tutorial hint and the pour sounds, so each assertion sees the result of the commands before
 * it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jars stand at (400, 390), (510, 770) and (260, 770); a jar dropped at (385, 770) overlaps
/// both jars of the upper row.
/// </summary>
public class TransfusionTests : SceneTest
{
    /// <summary>
    /// Each jar's capacity text, after checking that its slider shows the same amount.
    /// </summary>
    static string Amounts() => string.Join(" ", new[] { 0, 1, 2 }.Select(i =>
    {
        var jar = Find<Jar>("Jar_" + i);
        // A mismatch fails the test even when the text matches, so the slider and the text can't
        // drift apart.
        Assert.Equal(jar.plenum, jar.GetComponentInChildren<Slider>().value);
        return jar.transform.Find("Canvas/CapacityText").GetComponent<Text>().text;
    }));

    static GameObject TutorialHint => GameObject.Find("DraggingHint(Clone)");

    /// <summary>
    /// A pour into a full jar adds no line, which is how a refused pour is told from a real one.
    /// </summary>
    int Pours => output.Count(line => line == "Sound: Pouring");

    [Fact]
    public void TutorialIsFollowedToTheWin()
    {
        Open(2);
        Assert.Equal("3/3L 0/2L 0/1L", Amounts());
        // Jar_0 pours 1L into Jar_2 and fills it, and the hint moves up to the row at y 770 for
        // the next step.
        Run("drag 400 390 260 770");
        Assert.Equal("2/3L 0/2L 1/1L", Amounts());
        Assert.Equal(770, TutorialHint.transform.position.y);
        Run("drag 260 770 510 770", "wait 1");
        Assert.Equal("2/3L 1/2L 0/1L", Amounts());
        Assert.Null(TutorialHint);
        Assert.Equal(2, Pours);
        Assert.Equal("You got Spring Water", Find<Text>("Message").text);
    }

    [Fact]
    public void FullTargetLeavesTheSourceAndTheNextJarTakesThePour()
    {
        Open(2);
        Run("drag 400 390 510 770");
        Assert.Equal("1/3L 2/2L 0/1L", Amounts());
        // Jar_1 is already full at 2/2L, so this pour changes nothing and Pours stays at 1.
        Run("drag 400 390 510 770");
        Assert.Equal("1/3L 2/2L 0/1L", Amounts());
        Assert.Equal(1, Pours);
        // The drop overlaps Jar_1 and Jar_2; the full Jar_1 is passed over and Jar_2 takes 1L.
        Run("drag 400 390 385 770");
        Assert.Equal("0/3L 2/2L 1/1L", Amounts());
        Assert.Null(GameObject.Find("EndPanel"));
    }

    [Fact]
    public void MoveOffTheTutorialEndsIt()
    {
        Open(2);
        Run("drag 400 390 510 770");
        Assert.Null(TutorialHint);
        Run("click Replay");
        Assert.NotNull(TutorialHint);
        // After Replay, a different first move also clears the hint, and the tutorial's own move
        // after it doesn't bring the hint back.
        Run("drag 260 770 510 770");
        Assert.Null(TutorialHint);
        Run("drag 400 390 260 770");
        Assert.Null(TutorialHint);
    }

    [Fact]
    public void WinOnlyAtTheTargetLocksTheJarsUntilReplay()
    {
        Open(8);
        Run("drag 400 390 510 770");
        Assert.Equal("2/6L 4/4L 0/3L", Amounts());
        Assert.Null(GameObject.Find("EndPanel"));
        // Jar_1 fills Jar_2 and keeps 1L, which wins; the second drag would move 2L, but the jars
        // are locked, so the amounts stay the same.
        Run("drag 510 770 260 770", "drag 400 390 510 770");
        Assert.Equal("2/6L 1/4L 3/3L", Amounts());
        Assert.NotNull(GameObject.Find("EndPanel"));
        Run("click Replay");
        Assert.Equal("6/6L 0/4L 0/3L", Amounts());
        Assert.Equal(new Vector3(260, 770), Find<Jar>("Jar_2").transform.position);
        Run("drag 400 390 510 770");
        Assert.Equal("2/6L 4/4L 0/3L", Amounts());
    }

    [Fact]
    public void TargetHintHidesWhileAJarIsHeld()
    {
        Open(8);
        var hint = Find<Jar>("Jar_1").hint;
        Assert.Equal("Get 1L", hint.GetComponentInChildren<Text>().text);
        Assert.False(Find<Jar>("Jar_0").hint.gameObject.activeSelf);
        Engine.Press(new Vector3(400, 390));
        Engine.Wait(0.5f);
        Assert.False(hint.gameObject.activeSelf);
        Engine.Release();
        Engine.Wait(0.5f);
        Assert.True(hint.gameObject.activeSelf);
        Assert.Equal(1, hint.GetComponent<CanvasGroup>().alpha);
    }
}
