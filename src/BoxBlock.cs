/*
 * A grid block that the player drags along its own axis only, with the BoxManager limiting and
 * snapping where it may go. GetTargetPosition keeps the cross-axis coordinate fixed. The two
 * Adjust overrides pass the position to the manager. Pick and drop bracket each move with
 * CommenceMovement and CommitMovement. The Info setter stores the starting cell, so Replay can
 * restore both that cell and the world position set by SetInitialPosition.
 */
using UnityEngine;

using Common;

public class BoxBlock : DraggableObject {
  [HideInInspector]
  public BoxManager manager;
  BoxGenerator.BlockInfo info;
  IntVec2 initialIntPosition;
  Vector3 initialPosition;
  bool playSoundOnce = false;

  public BoxGenerator.BlockInfo Info {
    get { return info; }
    set {
      info = value;
      initialIntPosition = info.position;
    }
  }

  public void SetInitialPosition (Vector3 position) {
    initialPosition = position;
    transform.position = position;
  }

  public void Replay () {
    info.position = initialIntPosition;
    transform.position = initialPosition;
  }

  override protected Vector3 GetTargetPosition () {
    var position = base.GetTargetPosition ();
    // A vertical block keeps its current x and follows the pointer in y. A horizontal block keeps
    // its y.
    if (info.isVertical) {
      position.x = transform.position.x;
    } else {
      position.y = transform.position.y;
    }
    return position;
  }

  override protected Vector3 AdjustTargetPosition (Vector3 position) {
    return manager.AdjustTargetPosition (this, position);
  }

  override protected Vector3 AdjustFinalPosition (Vector3 position) {
    return manager.AdjustFinalPosition (this, position);
  }

  void OnPickedEvent () {
    manager.CommenceMovement (this);
    // This flag makes the dragging sound play once per pick, on the first drag update, and not at
    // all when the block is picked without moving.
    playSoundOnce = true;
  }

  void OnDraggedEvent (Vector3 from, Vector3 to) {
    if (playSoundOnce) {
      SoundManager.instance.PlayOneShot (manager.boxDraggingAudioClip);
      playSoundOnce = false;
    }
  }

  void OnDroppedEvent () {
    manager.CommitMovement (this);
    playSoundOnce = false;
  }

  void Awake () {
    onPicked += OnPickedEvent;
    onDropped += OnDroppedEvent;
    onDragged += OnDraggedEvent;
  }
}
