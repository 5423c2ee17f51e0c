/*
 * Plays three puzzle kinds. The first is a square puzzle of nine pieces turned by taps. The second
 * is electric chain boards tapped until the last tile lights. The third is balancing scales, where
 * coins are dragged onto pans and one into a trap. ElectricChainModel is also built directly to
 * check when power passes.
 */
using System.Linq;
using Common;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests : SceneTest
{
    static float Angle(string piece) => GameObject.Find(piece).transform.eulerAngles.z;

    static void Turn(string piece, int times)
    {
        for (int i = 0; i < times; i++) Run("click " + piece);
    }

    static void SolvePuzzle()
    {
        // Each tap adds 90 degrees, so the taps needed are (360 - angle) / 90 % 4. An angle of 270
        // needs 1 tap, 90 needs 3, and 0 needs 360 / 90 % 4 = 0.
        for (int i = 0; i < 9; i++) Turn("Piece_" + i, (360 - (int)Angle("Piece_" + i)) / 90 % 4);
    }

    [Fact]
    public void SquarePuzzleSolvedByTapsAndReplayed()
    {
        Open(4);
        SolvePuzzle();
        Assert.StartsWith("You got ", Find<Text>("Message").text);
        Assert.Equal(LevelState.Status.Completed, PlayerPrefManager.GetLevel(4).status);
        Run("click Replay");
        var manager = Find<SquarePuzzleManager>("SquarePuzzleManager");
        Assert.False(manager.IsWin());
        Assert.All(Enumerable.Range(0, 9), i => Assert.NotEqual(0, Angle("Piece_" + i)));
        SolvePuzzle();
        Assert.True(manager.IsWin());
    }

    [Fact]
    public void PuzzleWonOnlyWhenEveryPieceIsUprightAndTapsIgnoredAfter()
    {
        Open(4);
        // i % 8 == 0 sets Piece_0 and Piece_8 to 270 and the rest upright. One tap each makes them
        // upright, and Piece_8's second tap, after the win, leaves it at 0.
        for (int i = 0; i < 9; i++) GameObject.Find("Piece_" + i).transform.eulerAngles = new Vector3(0, 0, i % 8 == 0 ? 270 : 0);
        var manager = Find<SquarePuzzleManager>("SquarePuzzleManager");
        Run("click Piece_0");
        Assert.Equal(0, Angle("Piece_0"));
        Assert.False(manager.IsWin());
        Run("click Piece_8", "click Piece_8");
        Assert.True(manager.IsWin());
        Assert.Equal(0, Angle("Piece_8"));
    }

    /// <summary>
    /// The board counts as locked once its first tile's button is disabled.
    /// </summary>
    static bool Locked() => !Find<Button>("TileButton_0_0").enabled;

    /// <summary>
    /// The last tile checked for each board. Its sprite name ends in On once the chain is powered,
    /// and in Off before that.
    /// </summary>
    static string Last(int id) => Find<Image>(id == 9 ? "TileButton_2_2" : id == 16 ? "TileButton_2_3" : "TileButton_3_3").sprite.name;

    [Theory]
    [InlineData(9, "0_2 0_2 1_2")]
    [InlineData(16, "0_0 2_1 2_1 2_1 2_2")]
    [InlineData(25, "0_0 3_0 3_0 3_0 3_1 3_3 3_3")]
    public void ElectricChainSolvedByTapsLocksAndReplays(int id, string taps)
    {
        Open(id);
        // The same taps solve the board twice, so Replay puts back the same start.
        for (int round = 0; round < 2; round++)
        {
            var tiles = taps.Split(' ');
            foreach (var tile in tiles.SkipLast(1)) Run("click TileButton_" + tile);
            Assert.EndsWith("Off", Last(id));
            Assert.False(Locked());
            Run("click TileButton_" + tiles.Last());
            Assert.EndsWith("On", Last(id));
            Assert.True(Locked());
            Assert.Equal(LevelState.Status.Completed, PlayerPrefManager.GetLevel(id).status);
            Run("click Replay");
        }
    }

    /// <summary>
    /// Each case is one row of two pieces. Right beside Left joins, Right beside Right does not,
    /// and Up beside Left joins only after the first piece is turned once.
    /// </summary>
    [Theory]
    [InlineData(ElectricChainModel.Right, ElectricChainModel.Left, 0, true)]
    [InlineData(ElectricChainModel.Right, ElectricChainModel.Right, 0, false)]
    [InlineData(ElectricChainModel.Up, ElectricChainModel.Left, 0, false)]
    [InlineData(ElectricChainModel.Up, ElectricChainModel.Left, 1, true)]
    public void PowerPassesOnlyBetweenFacingSidesThatBothJoin(int first, int second, int turns, bool on) =>
        Assert.Equal(on, new ElectricChainModel(new[,] { { first, second } }, new[,] { { turns, 0 } }).IsComplete);

    /// <summary>
    /// A pan's line width stands for its weight: 0.3 when heavier, 0.1 when lighter, and 0.3 on
    /// both when equal or both empty.
    /// </summary>
    static float Width(string pan) => Find<LineRenderer>(pan).startWidth;

    static void Weighs(float left, float right)
    {
        Assert.Equal(left, Width("LeftPan"));
        Assert.Equal(right, Width("RightPan"));
    }

    [Fact]
    public void OddCoinFoundOnTheScalesAndDroppedInTheTrap()
    {
        Player.Start("Scenes/BalancingScales");
        Run("drag 50 -300 -300 0", "drag 150 -300 300 0");
        // The coin from x 50 outweighs the one from x 150, and dropping it in the trap wins.
        Weighs(0.3f, 0.1f);
        Run("drag -300 0 0 350");
        Assert.Equal("You won!", Find<Text>("GameOverText").text);
    }

    [Fact]
    public void EachPanShowsHeavierLighterEqualAndEmpty()
    {
        Player.Start("Scenes/BalancingScales");
        Run("drag -250 -300 -300 0");
        Weighs(0.3f, 0.1f);
        Run("drag -150 -300 300 0");
        Weighs(0.3f, 0.3f);
        Run("drag -300 0 -250 -300");
        Weighs(0.1f, 0.3f);
        Run("drag 300 0 -150 -300");
        Weighs(0.3f, 0.3f);
    }

    [Fact]
    public void AnyOtherCoinInTheTrapLosesAndEndsTheGame()
    {
        Player.Start("Scenes/BalancingScales");
        Run("drag -250 -300 0 350", "drag 50 -300 0 350");
        Assert.Equal("You lost!", Find<Text>("GameOverText").text);
        // Coin_3 stays at its start: after the loss, the second drag does nothing.
        Assert.Equal(new Vector3(50, -300), GameObject.Find("Coin_3").transform.position);
    }
}
