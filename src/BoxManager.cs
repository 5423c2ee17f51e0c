/*
 * Runs a sliding-block level. Start loads the level chosen by LevelParams and has the generator
 * create the blocks, which register through AddBlock. It then builds a BoxModel and places every
 * block in it. A drag flows through CommenceMovement, which computes the allowed range, then
 * AdjustTargetPosition and AdjustFinalPosition, which clamp and snap, and finally CommitMovement,
 * which updates the model, advances the tutorial and checks for a win. Replay clears the model and
 * places every block back at its starting cell.
 */
using System.Collections.Generic;
using UnityEngine;

using Common;

public class BoxManager : MonoBehaviour {
  public BasicLevelInterface controller;
  public DraggingHint draggingHintPrefab;
  public AudioClip boxDraggingAudioClip;

  DraggingHint draggingHint;
  BoxBlock movingBlock;
  List <BoxBlock> blocks = new List<BoxBlock> ();
  Rect movingBounds;
  BoxModel model;
  BoxGenerator.BoxInfo level;
  int tutorialMoveIndex;

  public void Replay () {
    SetFocus (null, false);
    // The model is cleared first so that re-placing each block at its starting cell leaves no
    // stale occupancy.
    model.Replay ();
    foreach (var block in blocks) {
      block.Replay ();
      model.Place (block);
    }
    UpdateTutorial (true);
  }

  public void AddBlock (BoxBlock block) {
    blocks.Add (block);
    block.manager = this;
  }

  /// <summary>
  /// With focus on, only the given block stays enabled, and passing null disables every block. With
  /// focus off, every block is enabled.
  /// </summary>
  void SetFocus (BoxBlock block, bool focus = true) {
    foreach (BoxBlock b in blocks) {
      b.enabled = (!focus || b == block);
    }
  }

  void UpdateTutorial (bool reset) {
    if (!level.isTutorial) {
      return;
    }
    if (draggingHint == null) {
      draggingHint = Instantiate (draggingHintPrefab, transform);
      draggingHint.movingSpeed = 3.0f;
    }
    // A reset restarts the script at its first move. Otherwise the script moves on to the next
    // scripted move.
    tutorialMoveIndex = reset ? 0 : tutorialMoveIndex + 1;
    if (tutorialMoveIndex >= level.tutorial.Length) {
      // Once every scripted move is done, the hint is removed and every block is disabled.
      Destroy (draggingHint.gameObject);
      SetFocus (null);
      return;
    }

    var fromPosition = level.tutorial[tutorialMoveIndex].fromPosition;
    // Only the block occupying the move's starting cell is enabled, so the player can perform only
    // the scripted move.
    SetFocus (model.GetBlock (fromPosition.row, fromPosition.col));

    draggingHint.SetEndpoints (model.GetWorldPosition (fromPosition), model.GetWorldPosition (level.tutorial[tutorialMoveIndex].toPosition));
  }

  public void CommenceMovement (BoxBlock block) {
    movingBlock = block;
    // The allowed range is computed once when the block is picked and is used by every clamp
    // during that drag.
    movingBounds = model.GetMovingBounds (block);
    if (!level.isTutorial) {
      SetFocus (block);
    }
  }

  public void CommitMovement (BoxBlock block) {
    movingBlock = null;
    model.MoveTo (block, block.transform.position);
    if (!level.isTutorial) {
      SetFocus (block, false);
    } else if (tutorialMoveIndex < level.tutorial.Length && block.Info.position == level.tutorial [tutorialMoveIndex].toPosition) {
      UpdateTutorial (false);
    }
    if (model.IsWin (block)) {
      controller.Win ();
    }
  }

  public Vector3 AdjustTargetPosition (BoxBlock block, Vector3 position) {
    float x = Mathf.Clamp (position.x, movingBounds.xMin, movingBounds.xMax);
    float y = Mathf.Clamp (position.y, movingBounds.yMin, movingBounds.yMax);
    return new Vector3 (x, y, position.z);
  }

  public Vector3 AdjustFinalPosition (BoxBlock block, Vector3 position) {
    // The position is clamped before snapping, so the snapped cell always lies inside the range of
    // free cells.
    position = AdjustTargetPosition (block, position);
    var point = model.SnapToGrid (position);
    return new Vector3 (point.x, point.y, position.z);
  }

  void Awake () {
    controller.onReplayEvent += Replay;
  }

  void Start () {
    var generator = GetComponent<BoxGenerator>();
    int levelIndex = LevelParams.Instance().levelIndex;
    level = generator.LoadLevelFromFile(levelIndex);
    if (level == null) {
      Debug.LogError("Error loading level: " + levelIndex);
      // On a failed load, no model is built and no blocks are created.
      return;
    }

    generator.GenerateScene(this, level);

    model = new BoxModel(level, generator.boxRectangle);
    foreach (var block in blocks) {
      model.Place(block);
    }
    UpdateTutorial (true);
  }
}
