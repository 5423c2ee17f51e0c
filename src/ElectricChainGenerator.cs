/*
 * Tile layouts are built for the levels that have a case, and one button is laid out per tile.
 * GenerateLevel must run first: its sides array sets the grid size, because ElectricChainModel
 * takes Rows and Cols from it. CreateButtons then reads that model for the size and each tile's
 * starting state. It reads the same LevelInfo to pick each tile's sprite pair.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds the hard-coded tile layouts of each level and lays the tile buttons out on a grid under
/// parentTransform, row 0 on top.
/// </summary>
public class ElectricChainGenerator : MonoBehaviour
{
    [Serializable]
    public class TileSprite
    {
        public Sprite spriteOn;
        public Sprite spriteOff;
    }

    /// <summary>
    /// What each tile joins before it is turned, and how many quarter turns it starts with.
    /// </summary>
    public class LevelInfo
    {
        public int[,] sides;
        public int[,] rotations;
    }

    /// <summary>
    /// Masks of the unturned shapes: Straight is Up|Down (1|4 = 5), Corner is Up|Right (1|2 = 3),
    /// Tee is 7. The model's rotations turn them into every other orientation.
    /// </summary>
    const int Straight = ElectricChainModel.Up | ElectricChainModel.Down;
    const int Corner = ElectricChainModel.Up | ElectricChainModel.Right;
    const int Tee = ElectricChainModel.Up | ElectricChainModel.Right | ElectricChainModel.Down;

    public TileSprite straightTile;
    public TileSprite cornerTile;
    public TileSprite teeTile;
    public ElectricChainButton tileButtonPrefab;
    public Transform parentTransform;
    public float tileSize = 100f;

    /// <summary>
    /// Returns null for any level index without a case.
    /// </summary>
    public LevelInfo GenerateLevel(int level)
    {
        LevelInfo info = new LevelInfo();

        switch (level)
        {
            case 0:
                // The first index is the row and the second the column, so case 0 is a 3×3 grid.
                // The rotations array must have the same shape, since the model reads it at every
                // position.
                info.sides = new[,] { { Corner, Straight, Corner }, { Corner, Tee, Straight }, { Straight, Corner, Straight } };
                info.rotations = new[,] { { 0, 1, 0 }, { 3, 0, 1 }, { 0, 1, 2 } };
                break;

            case 1:
                info.sides = new[,] { { Straight, Corner, Tee, Corner }, { Corner, Straight, Corner, Straight }, { Tee, Corner, Straight, Corner } };
                info.rotations = new[,] { { 0, 2, 3, 2 }, { 3, 2, 0, 3 }, { 2, 1, 0, 3 } };
                break;

            case 2:
                info.sides = new[,] { { Corner, Straight, Tee, Corner }, { Tee, Corner, Straight, Corner }, { Straight, Tee, Corner, Straight }, { Corner, Straight, Tee, Corner } };
                info.rotations = new[,] { { 0, 2, 0, 1 }, { 0, 2, 0, 3 }, { 0, 2, 3, 2 }, { 1, 0, 1, 0 } };
                break;

            default:
                return null;
        }

        return info;
    }

    public ElectricChainButton[,] CreateButtons(ElectricChainModel model, LevelInfo info, ElectricChainManager manager)
    {
        var buttons = new ElectricChainButton[model.Rows, model.Cols];
        for (int row = 0; row < model.Rows; row++)
        {
            for (int col = 0; col < model.Cols; col++)
            {
                ElectricChainButton button = Instantiate(tileButtonPrefab, parentTransform);
                // Rows grow downward from parentTransform, so with tileSize 100 the tile at row 1,
                // col 2 sits at (200, -100).
                button.transform.localPosition = new Vector3(col * tileSize, -row * tileSize, 0);
                button.Init(GetTileSprite(info.sides[row, col]), model.GetState(row, col), manager, row, col);
                buttons[row, col] = button;
            }
        }
        return buttons;
    }

    TileSprite GetTileSprite(int sides)
    {
        // The sprite follows the unturned shape. Any mask that is neither Straight nor Corner gets
        // the tee sprites.
        return sides == Straight ? straightTile : sides == Corner ? cornerTile : teeTile;
    }
}
