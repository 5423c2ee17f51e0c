/*
 * Loads a sliding-block level from a text resource and builds its scene. ParseBox reads a "width
 * height" header that must equal boxWidth and boxHeight. It then reads that many grid rows and,
 * optionally, a move count followed by that many four-integer tutorial moves. Any malformed input
 * makes it return null. GenerateScene creates a scaled, rotated prefab for each parsed block
 * inside boxRectangle, registers each one with the BoxManager, and places the exit marker just
 * outside the grid edge. OnDrawGizmos draws the rectangle and the cell lines.
 */
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using System;

[ExecuteInEditMode]
public class BoxGenerator : MonoBehaviour {
  public Rect boxRectangle;

  public GameObject blockPrefab2x1;
  public GameObject blockPrefab3x1;
  public GameObject targetBlockPrefab;
  public GameObject exitPrefab;

  public int boxWidth;
  public int boxHeight;

  const int MaxBlockSize = 3;

  static string levelFileName = "LevelBox/level";

  public class BlockInfo {
    public bool isVertical;
    public bool isTarget;
    public IntVec2 position;
    public int size = 2;
    /// <summary>
    /// The step is always toward a higher column or row, so a block's stored position is its top or
    /// left cell.
    /// </summary>
    public IntVec2 direction { get { return isVertical ? new IntVec2 (0, 1) : new IntVec2 (1, 0); } }
  }

  public class Move {
    public IntVec2 fromPosition;
    public IntVec2 toPosition;
  }

  public class BoxInfo {
    /// <summary>
    /// This is true whenever the file had a move-count line, even if the count is zero.
    /// </summary>
    public bool isTutorial { get { return tutorial != null; } }
    public IntVec2 size;
    public IntVec2 exit;
    public Move[] tutorial;
    public List<BlockInfo> blocks = new List<BlockInfo> ();
  }

  public BoxInfo LoadLevelFromFile (int levelIndex) {
    if (levelIndex < 0) {
      Debug.LogError ("[BoxGenerator] Wrong levelIndex: " + levelIndex);
      return null;
    }

    // The resource path is the fixed prefix plus the index. For example, index 3 loads
    // "LevelBox/level3".
    TextAsset asset = Resources.Load<TextAsset> (levelFileName + levelIndex);
    return ParseBox (asset.text);
  }

  public void GenerateScene(BoxManager manager, BoxInfo level) {
    float cellWidth = boxRectangle.width / level.size.width;
    float cellHeight = boxRectangle.height / level.size.height;
    // The corner is the top-left of boxRectangle. Rows are laid out downward from it, so y is
    // subtracted.
    Vector3 corner = new Vector3(boxRectangle.xMin, boxRectangle.yMax, 0.0f);
    foreach (var info in level.blocks) {
      var prefab = info.isTarget ? targetBlockPrefab :
                    info.size == 2 ? blockPrefab2x1 : blockPrefab3x1;
      var rotation = info.isVertical ?
                          Quaternion.Euler(new Vector3(0.0f, 0.0f, -90.0f)) :
                          Quaternion.identity;
      // The prefab is rotated before its collider size is read, so the world-space bounds already
      // reflect the vertical orientation.
      BoxBlock block = Instantiate(prefab, Vector3.zero, rotation, transform).GetComponent<BoxBlock>();

      block.Info = info;
      int widthCells = info.isVertical ? 1 : info.size;
      int heightCells = info.isVertical ? info.size : 1;

      var collider = block.GetComponent<BoxCollider2D>();
      var colliderSize = collider.bounds.size;
      // The smaller ratio fits the block inside its cells on both axes. For example, a horizontal
      // size-3 block in cells 1 unit square with collider 1.5 × 0.5 gives min(3/1.5, 1/0.5) = 2.
      float scale = Math.Min(cellWidth * widthCells / colliderSize.x, cellHeight * heightCells / colliderSize.y);

      block.transform.localScale *= scale;
      // The block is placed at the centre of its starting cell, not at the centre of its whole
      // span.
      block.SetInitialPosition(corner + new Vector3(cellWidth * (info.position.col + 0.5f), - cellHeight * (info.position.row + 0.5f), 0.0f));
      manager.AddBlock(block);
    }
    // The exit is on the left or right side when its column lies outside the grid. In that case
    // the marker is turned 90 degrees to lie along that side.
    bool isExitVertical = level.exit.col == -1 || level.exit.col >= level.size.width;
    var exit = Instantiate(exitPrefab, Vector3.zero, Quaternion.identity, transform);
    var renderer = exit.GetComponent<SpriteRenderer>();
    float exitSize = isExitVertical ? cellHeight : cellWidth;
    // The sprite is scaled so its length along x equals one cell along the edge it sits on.
    exit.transform.localScale *= exitSize / renderer.bounds.size.x;
    if (isExitVertical) {
      exit.transform.Rotate(new Vector3(0.0f, 0.0f, 90.0f));
    }
    // This starts from the top-left corner of the exit cell. The offsets below then centre the
    // marker on the exit's row or column and push it half its thickness outside the grid edge. For
    // example, with column -1, posX becomes xMin minus the marker's x extent.
    float posX = corner.x + cellWidth * level.exit.col;
    float posY = corner.y - cellHeight * level.exit.row;
    if (isExitVertical) {
      posY -= renderer.bounds.extents.y;
      if (level.exit.col == -1) {
        posX += cellWidth - renderer.bounds.extents.x;
      } else {
        posX += renderer.bounds.extents.x;
      }
    } else {
      posX += renderer.bounds.extents.x;
      if (level.exit.row == -1) {
        posY -= cellHeight - renderer.bounds.extents.y;
      } else {
        posY -= renderer.bounds.extents.y;
      }
    }
    exit.transform.position = new Vector3(posX, posY, 0.0f);
  }

  static MemoryStream GenerateStreamFromString(string value)
  {
      // A null input becomes an empty stream.
      return new MemoryStream(Encoding.UTF8.GetBytes(value ?? string.Empty));
  }

  static bool GetDirection (char c, out IntVec2 dir) {
    dir = new IntVec2 ();
    // 'd', 'u' and '|' mark vertical blocks, and 'l', 'r' and '-' mark horizontal ones. Both
    // directions step forward, so only the axis is recorded here.
    if ("du|".IndexOf (c) != -1) {
      dir.y = 1;
      return true;
    }
    if ("lr-".IndexOf (c) != -1) {
      dir.x = 1;
      return true;
    }
    return false;
  }

  static bool IsWithinBounds (IntVec2 position, IntVec2 bounds) {
    return position.x >= 0 && position.x < bounds.width && position.y >= 0 && position.y < bounds.height;
  }

  static void GetExitPosition(IntVec2 position, IntVec2 size, char c, out IntVec2 exitPosition) {
    // The exit keeps the block's row or column and moves to one step outside the grid on the side
    // named by the character. For example, 'r' sets the column to width.
    exitPosition = position;
    switch (c) {
    case 'u':
      exitPosition.row = -1;
      break;
    case 'd':
      exitPosition.row = size.height;
      break;
    case 'l':
      exitPosition.col = -1;
      break;
    case 'r':
      exitPosition.col = size.width;
      break;
    }
  }

  BoxInfo ParseBox (string text) {
    StreamReader stream = new StreamReader (GenerateStreamFromString (text));
    string line = stream.ReadLine ();
    var tokens = line.Split (new char[] {' '});
    if (tokens.Length != 2) {
      return null;
    }
    int width, height;
    if (!int.TryParse (tokens[0], out width) || !int.TryParse (tokens[1], out height)) {
      return null;
    }
    // A file whose size differs from the configured grid is rejected, not rescaled.
    if (height != boxHeight || width != boxWidth) {
      return null;
    }
    var matrix = new string[height];
    for (int i = 0; i < height; i++) {
      matrix[i] = stream.ReadLine ();
      if (matrix[i] == null || matrix[i].Length != width) {
        return null;
      }
    }

    // After the grid, a further line is optional. If present, it must be the tutorial move count,
    // with one "fromCol fromRow toCol toRow" line per move.
    var box = new BoxInfo () { size = new IntVec2 (width, height) };
    line = stream.ReadLine ();
    if (line != null) {
      int moveCount;
      if (!int.TryParse (line, out moveCount)) {
        return null;
      }
      var moves = new Move[moveCount];
      for (int i = 0; i < moveCount; i++) {
        line = stream.ReadLine ();
        if (line == null) {
          return null;
        }
        tokens = line.Split (new char[] {' '});
        if (tokens.Length != 4) {
          return null;
        }
        var values = new int[4];
        for (int j = 0; j < 4; j++) {
          if (!int.TryParse (tokens[j], out values[j])) {
            return null;
          }
        }
        moves[i] = new Move () {
          fromPosition = new IntVec2 (values[0], values[1]),
          toPosition = new IntVec2 (values[2], values[3])
        };
      }
      box.tutorial = moves;
    }

    bool exitFound = false;
    for (int i = 0; i < height; i++) {
      for (int j = 0; j < width; j++) {
        var c = matrix [i][j];
        // '.' is an empty cell. '+' is the last cell of a block and is consumed by the scan below.
        if (c == '.' || c == '+') {
          continue;
        }
        IntVec2 dir;
        if (!GetDirection (c, out dir)) {
          return null;
        }
        IntVec2 prev = new IntVec2 (j - dir.x, i - dir.y);
        // A cell that repeats the character before it on the same axis continues a block that has
        // already been read, so only the first cell starts a scan.
        if (IsWithinBounds (prev, box.size) && matrix [prev.row] [prev.col] == c) {
          continue;
        }

        var iterator = new IntVec2 (j, i);
        int size = 2;
        bool validBlock = false;
        // A block is one or two direction characters followed by '+', giving size 2 or 3. For
        // example, "r+" is size 2 and "ll+" is size 3. A third repeat, a different character or
        // running off the grid rejects the whole level.
        while (size <= MaxBlockSize) {
          iterator = new IntVec2 (iterator.x + dir.x, iterator.y + dir.y);
          if (!IsWithinBounds (iterator, box.size)) {
            return null;
          }

          var b = matrix [iterator.row] [iterator.col];
          if (b == '+') {
            validBlock = true;
            break;
          }
          if (b != c) {
            return null;
          }
          size += 1;
        }
        if (!validBlock) {
          return null;
        }
        var block = new BlockInfo () {
          isVertical = dir.y != 0,
          isTarget = c != '-' && c != '|',
          position = new IntVec2 (j, i),
          size = size
        };
        box.blocks.Add (block);
        if (block.isTarget) {
          // A level must have exactly one target block. A second target, or none at all, makes
          // ParseBox return null.
          if (exitFound) {
            return null;
          }
          GetExitPosition(block.position, box.size, c, out box.exit);
          exitFound = true;
        }
      }
    }
    return exitFound ? box : null;
  }

  void OnDrawGizmos () {
    // Draw lines of the bounding rectangle
    Gizmos.color = Color.green;
    Gizmos.DrawLine (boxRectangle.min, new Vector3 (boxRectangle.xMax, boxRectangle.yMin, 0.0f));
    Gizmos.DrawLine (new Vector3 (boxRectangle.xMax, boxRectangle.yMin, 0.0f), boxRectangle.max);
    Gizmos.DrawLine (boxRectangle.max, new Vector3 (boxRectangle.xMin, boxRectangle.yMax, 0.0f));
    Gizmos.DrawLine (new Vector3 (boxRectangle.xMin, boxRectangle.yMax, 0.0f), boxRectangle.min);

    Gizmos.color = Color.yellow;
    // Only the interior row and column dividers are drawn here; the outer border is drawn above.
    for (int row = 1; row < boxHeight; row++) {
      float y = boxRectangle.height / boxHeight * row;
      Gizmos.DrawLine (new Vector3 (boxRectangle.xMin, boxRectangle.yMin + y, 0.0f), new Vector3 (boxRectangle.xMax, boxRectangle.yMin + y, 0.0f));
    }
    for (int col = 1; col < boxWidth; col++) {
      float x = boxRectangle.width / boxWidth * col;
      Gizmos.DrawLine (new Vector3 (boxRectangle.xMin + x, boxRectangle.yMin, 0.0f), new Vector3 (boxRectangle.xMin + x, boxRectangle.yMax, 0.0f));
    }
  }
}
