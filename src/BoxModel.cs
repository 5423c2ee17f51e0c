/*
 * Grid occupancy for the box puzzle, where each cell holds the BoxBlock covering it or null. Place
 * and MoveTo write blocks into the grid through Fill. GetMovingBounds scans free cells along a
 * block's axis to build the world-space range that a drag is clamped to. The conversions map
 * between cells and world points with row 0 at the top edge of sceneRect, and IsWin checks whether
 * either end of the target block is on the exit cell.
 */
using UnityEngine;

public class BoxModel {
  BoxBlock[][] matrix;
  Vector2 corner, cellSize;
  IntVec2 exit;

  public BoxModel (BoxGenerator.BoxInfo box, Rect sceneRect) {
    matrix = new BoxBlock[box.size.height][];
    for (int i = 0; i < box.size.height; i++) {
      matrix [i] = new BoxBlock [box.size.width];
    }
    corner = new Vector2 (sceneRect.xMin, sceneRect.yMax);
    cellSize = new Vector2 (sceneRect.width / Width, sceneRect.height / Height);
    exit = box.exit;
  }

  /// <summary>
  /// This reads row 0, so the grid is assumed to have at least one row.
  /// </summary>
  public int Width { get { return matrix [0].Length; } }
  public int Height { get { return matrix.Length; } }

  public void Replay () {
    foreach (BoxBlock[] row in matrix) {
      for (int i = 0, length = row.Length; i < length; i++) {
        row[i] = null;
      }
    }
  }

  public void Place (BoxBlock block) {
    Fill (block.Info, block);
  }

  public BoxBlock GetBlock (int row, int col) {
    return matrix [row] [col];
  }

  /// <summary>
  /// backwardDistance counts free cells before the block (toward lower indexes) and
  /// forwardDistance counts those after it. The target block gets one extra step when the scan
  /// stops on the exit, so it can reach the exit cell.
  /// </summary>
  public Rect GetMovingBounds (BoxBlock block) {
    var direction = block.Info.direction;
    int backwardDistance = -1;
    int forwardDistance = 0;
    var iterator = block.Info.position;
    // The start cell is the block's own, so backwardDistance begins at -1 to cancel it.
    while (iterator.row >= 0 && iterator.col >= 0) {
      if (matrix [iterator.row] [iterator.col] != null && matrix [iterator.row] [iterator.col] != block) {
        break;
      }
      backwardDistance += 1;
      iterator -= direction;
    }
    if (block.Info.isTarget && iterator == exit) {
      backwardDistance += 1;
    }
    iterator = block.Info.position + block.Info.size * direction;
    while (iterator.row < Height && iterator.col < Width) {
      if (matrix [iterator.row] [iterator.col] != null && matrix [iterator.row] [iterator.col] != block) {
        break;
      }
      forwardDistance += 1;
      iterator += direction;
    }
    if (block.Info.isTarget && iterator == exit) {
      forwardDistance += 1;
    }
    // The rectangle covers the centres of the starting cells the block may occupy. For example, a
    // horizontal size-2 block at column 1 with column 0 free (backward 1) and columns 3 and 4 free
    // before an obstacle (forward 2) gives x at the centre of column 0 and a width of 3 cells.
    var bounds = new Rect (
      cellSize.x * (block.Info.position.col - direction.x * backwardDistance + 0.5f),
      -cellSize.y * (block.Info.position.row + direction.y * forwardDistance + 0.5f),
      direction.x * cellSize.x * (forwardDistance + backwardDistance),
      direction.y * cellSize.y * (forwardDistance + backwardDistance));
    bounds.position += corner;
    return bounds;
  }

  public Vector3 GetWorldPosition (IntVec2 position) {
    Vector3 worldPoint = corner;
    worldPoint += new Vector3 ((position.x + 0.5f) * cellSize.x, -(position.y + 0.5f) * cellSize.y, 0.0f);
    return worldPoint;
  }

  public Vector2 SnapToGrid (Vector2 position) {
    position -= corner;
    // The y axis is negated because rows count downward. For example, with cellSize 1 and corner
    // (0,5), the point (2.3,3.6) snaps to (2.5,3.5).
    position = new Vector2 ((Mathf.Floor (position.x / cellSize.x) + 0.5f) * cellSize.x,
      - (Mathf.Floor (-position.y / cellSize.y) + 0.5f) * cellSize.y);
    return corner + position;
  }

  public void MoveTo (BoxBlock block, Vector2 position) {
    position -= corner;
    // The block's world position is its snapped starting-cell centre, so flooring recovers that
    // cell's column and row.
    int row = Mathf.FloorToInt (-position.y / cellSize.y);
    int col = Mathf.FloorToInt (position.x / cellSize.x);
    MoveTo (block, new IntVec2 (col, row));
  }

  public bool IsWin (BoxBlock block) {
    if (!block.Info.isTarget) {
      return false;
    }
    var iterator = block.Info.position;
    var direction = block.Info.direction;
    // Both ends are checked, so the target wins whichever side of the grid its exit lies on.
    return iterator + direction * (block.Info.size - 1) == exit || iterator == exit;
  }

  void MoveTo (BoxBlock block, IntVec2 position) {
    // The block's old cells are cleared before the new ones are written, so cells shared by both
    // spans end up holding the block.
    Fill (block.Info, null);

    block.Info.position = position;
    Fill (block.Info, block);
  }

  void Fill (BoxGenerator.BlockInfo info, BoxBlock value) {
    var iterator = info.position;
    var direction = info.direction;
    for (int i = 0; i < info.size; i++, iterator += direction) {
      // Cells outside the grid, such as an exit the target has slid onto, are skipped rather than
      // written.
      if (iterator.x < 0 || iterator.x >= Width || iterator.y < 0 || iterator.y >= Height) {
        continue;
      }
      matrix [iterator.row] [iterator.col] = value;
    }
  }
}
