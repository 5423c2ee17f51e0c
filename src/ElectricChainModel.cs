using System.Collections.Generic;

/// <summary>
/// A grid of tiles, each joining some of its sides and turned a number of quarter turns clockwise.
/// Power enters at the first tile and passes between facing sides that both join; the chain is
/// complete when it reaches the last tile.
/// </summary>
public class ElectricChainModel
{
    /// <summary>
    /// Sides as bits, clockwise from the top, so a quarter turn moves each bit to the next one.
    /// </summary>
    public const int Up = 1, Right = 2, Down = 4, Left = 8;

    public class TileState
    {
        public bool switchedOn;
        public int rotations;
    }

    static readonly int[] sideBits = { Up, Right, Down, Left };
    static readonly int[] rowSteps = { -1, 0, 1, 0 };
    static readonly int[] colSteps = { 0, 1, 0, -1 };

    int[,] sides;
    TileState[,] states;

    /// <summary>
    /// sides holds what each tile joins before it is turned.
    /// </summary>
    public ElectricChainModel(int[,] sides, int[,] rotations)
    {
        this.sides = sides;
        states = new TileState[Rows, Cols];
        for (int row = 0; row < Rows; row++)
        {
            for (int col = 0; col < Cols; col++)
            {
                states[row, col] = new TileState { rotations = rotations[row, col] };
            }
        }
        UpdatePower();
    }

    public int Rows { get { return sides.GetLength(0); } }
    public int Cols { get { return sides.GetLength(1); } }
    public bool IsComplete { get { return states[Rows - 1, Cols - 1].switchedOn; } }

    public TileState GetState(int row, int col)
    {
        return states[row, col];
    }

    public void RotateClockwise(int row, int col)
    {
        states[row, col].rotations = (states[row, col].rotations + 1) % 4;
        UpdatePower();
    }

    int GetJoinedSides(int row, int col)
    {
        int joined = sides[row, col];
        for (int i = 0; i < states[row, col].rotations; i++)
        {
            joined = ((joined << 1) | (joined >> 3)) & 15;
        }
        return joined;
    }

    /// <summary>
    /// Switches on every tile that a path of joined facing sides leads to from the first tile.
    /// </summary>
    void UpdatePower()
    {
        foreach (var state in states)
        {
            state.switchedOn = false;
        }
        var reached = new Queue<(int row, int col)>();
        states[0, 0].switchedOn = true;
        reached.Enqueue((0, 0));
        while (reached.Count > 0)
        {
            var (row, col) = reached.Dequeue();
            for (int side = 0; side < 4; side++)
            {
                int nextRow = row + rowSteps[side], nextCol = col + colSteps[side];
                if (nextRow < 0 || nextRow >= Rows || nextCol < 0 || nextCol >= Cols || states[nextRow, nextCol].switchedOn)
                {
                    continue;
                }
                if ((GetJoinedSides(row, col) & sideBits[side]) != 0 && (GetJoinedSides(nextRow, nextCol) & sideBits[(side + 2) % 4]) != 0)
                {
                    states[nextRow, nextCol].switchedOn = true;
                    reached.Enqueue((nextRow, nextCol));
                }
            }
        }
    }
}
