/*
 * A draggable bomb that, when dropped over a star, destroys that star and spends one unit of
 * power. Start reads the starting power from the manager's level info and deactivates the bomb at
 * zero. OnDropped tests the stars, refreshes the manager's intersections, then handles the
 * explosion and the win check. Replay restores the starting position, power and visibility.
 */
using UnityEngine;

using Common;

public class Bomb : MonoBehaviour {
  public ConstellationManager manager;
  public int bombPower;
  public AudioClip explosionAudioClip;

  Renderer renderer;
  DraggableObject draggableObject;
  int initialBombPower;
  Vector3 initialPosition;
  bool isExplosion = false;

  /// <summary>
  /// Components are cached in Awake because OnEnable runs before Start and needs draggableObject to
  /// subscribe the drag handlers.
  /// </summary>
  void Awake() {
    renderer = GetComponent<Renderer>();
    draggableObject = GetComponent<DraggableObject>();
  }

  void Start () {
    initialPosition = transform.position;
    initialBombPower = manager.levelInfo.bombPower;
    bombPower = initialBombPower;
    // Deactivating here also runs OnDisable, which unsubscribes the drag handlers of a bomb with
    // no power.
    gameObject.SetActive(bombPower > 0);
	}

  void OnEnable() {
    draggableObject.onPicked += OnPicked;
    draggableObject.onDropped += OnDropped;
  }

  void OnDisable() {
    draggableObject.onPicked -= OnPicked;
    draggableObject.onDropped -= OnDropped;
  }

  void OnPicked() {
    manager.tutorial.OnObjectPicked(gameObject);
  }

  void OnDropped() {
    bool isTutorialActive = manager.tutorial.OnObjectDropped();

    isExplosion = false;
    var bounds = gameObject.GetComponent<BoxCollider2D>().bounds;
    // The break limits each drop to at most one star. The bombPower check keeps a drained bomb
    // from destroying anything.
    foreach (var star in manager.stars) {
      if (bombPower > 0 && bounds.Intersects(star.bounds)) {
        isExplosion = true;
        star.Destroy();
        bombPower--;
        break;
      }
    }
    // This runs on every drop, whether or not a star was destroyed.
    manager.UpdateIntersection();

    if (isExplosion) {
      if (!isTutorialActive) {
        manager.tutorial.Deactivate();
      }
      SoundManager.instance.PlayOneShot(explosionAudioClip);
      renderer.enabled = false;
      // Waits for the explosion sound to finish before checking power, so the bomb stays hidden
      // but active until then, and shows again if power is left.
      Invoke("DeactivateIfDrained", explosionAudioClip.length);
    }
    if (manager.IsWin()) {
      manager.OnWin();
    }
  }

  public void Replay() {
    draggableObject.MoveToTargetPosition(false);
    transform.position = initialPosition;
    bombPower = initialBombPower;
    renderer.enabled = true;
    // SetActive(true) when power is left re-runs OnEnable, which subscribes the drag handlers
    // again.
    gameObject.SetActive(bombPower > 0);
  }

  void DeactivateIfDrained() {
    if (bombPower == 0) {
      gameObject.SetActive(false);
    } else {
      renderer.enabled = true;
    }
  }
}
