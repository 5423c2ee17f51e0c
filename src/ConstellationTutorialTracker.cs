/*
 * Walks the player through levelInfo.tutorial one step at a time. Each step shows its message and
 * places a scaled move target, with a dragging hint running from the step's star (or the first
 * bomb) to that target. The manager forwards picks and drops to this tracker. Dropping while the
 * expected object is inside the target advances to the next step; picking any other object ends
 * the tutorial. Reset restarts from the first step when the level is a tutorial.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class ConstellationTutorialTracker : MonoBehaviour
{
    public GameObject tutorialInterface;
    public Text hintText;
    
    public GameObject moveTargetPrefab;
    public Transform parentTransform;
    
    public DraggingHint draggingHintPrefab;

    private ConstellationManager manager;

    private int nextMoveIndex;
    private GameObject nextObject;
    private ConstellationMoveTarget moveTarget;
    
    private DraggingHint draggingHint;

    private bool active;
    /// <summary>
    /// Fades the tutorial interface through a FadingWindow when one is present and toggles it
    /// directly otherwise. Setting the current value does nothing.
    /// </summary>
    private bool Active
    {
        get { return active; }
        set
        {
            if (active == value) return;
            var fadingWindow = tutorialInterface.GetComponent<FadingWindow>();
            active = value;
            if (fadingWindow == null)
            {
                tutorialInterface.SetActive(active);
                return;
            }
            if (active)
            {
                fadingWindow.FadeIn();
            }
            else
            {
                fadingWindow.FadeOut();
            }
        }
    }

    void Awake()
    {
        manager = GetComponent<ConstellationManager>();
    }
    
    void Start()
    {
        Reset();
    }

    private void SetUpNextMove()
    {
        if (!Active) return;
        
        // Passing the last step ends the tutorial.
        if (nextMoveIndex >= manager.levelInfo.tutorial.Count)
        {
            Deactivate();
            return;
        }

        var move = manager.levelInfo.tutorial[nextMoveIndex];
        hintText.text = move.messageBefore;
        
        // starIndex -1 selects the first bomb. Below -1 or past the last star, the step is
        // rejected and the tutorial ends.
        if (move.starIndex < -1 || move.starIndex >= manager.stars.Count)
        {
            Debug.LogError("Wrong starIndex");
            Deactivate();
            return;
        }
        
        // setting up move target
        if (moveTarget == null)
        {
            var targetObj = Instantiate(moveTargetPrefab, new Vector3(), Quaternion.identity, parentTransform);
            targetObj.name = "MoveTarget";
            moveTarget = targetObj.GetComponent<ConstellationMoveTarget>();
        }

        // Centre is relative to parentTransform, and the radius scales x and y equally; a radius
        // of 2 gives a scale of (2, 2, 1).
        moveTarget.transform.position = parentTransform.position + (Vector3) move.moveToCenter;
        moveTarget.transform.localScale = new Vector3(move.moveToRadius, move.moveToRadius, 1f);
        var firstBomb = manager.bombs.Count > 0 ? manager.bombs[0] : null;
        if (move.starIndex == -1)
        {
            nextObject = firstBomb.gameObject;
            // Assigning the collider also clears the target's entered flag, so each step starts
            // unentered.
            moveTarget.ExpectedOtherCollider = nextObject.GetComponent<Collider2D>();
        }
        else
        {
            nextObject = manager.stars[move.starIndex].gameObject;
            moveTarget.ExpectedOtherCollider = nextObject.GetComponent<Collider2D>();
        }
        
        // setting up dragging hint
        if (draggingHint == null)
        {
            // Created once and reused for later steps until Deactivate destroys it.
            var draggingHintObj = Instantiate(draggingHintPrefab.gameObject, transform);
            draggingHint = draggingHintObj.GetComponent<DraggingHint>();
            draggingHint.movingSpeed = 3f;
            draggingHintObj.GetComponent<SpriteRenderer>().color = Color.white;
        }

        draggingHint.SetEndpoints(move.starIndex == -1 ? firstBomb.transform.position : manager.stars[move.starIndex].transform.position, moveTarget.transform.position);
        draggingHint.enabled = true;
    }

    public void OnObjectPicked(GameObject obj)
    {
        if (!Active) return;
        
        // The hint is hidden while an object is dragged.
        draggingHint.enabled = false;

        if (nextObject != null && obj != nextObject)
        {
            Deactivate();
        }
    }
    
    public bool OnObjectDropped()
    {
        // True when no step is active or the step was just completed. False only when an active
        // step's drop missed the target.
        if (!Active || moveTarget == null) return true;

        if (moveTarget.IsEntered)
        {
            CompleteTarget();
            return true;
        }

        return false;
    }

    private void CompleteTarget()
    {
        // Advancing past the last step makes SetUpNextMove deactivate the tutorial.
        nextMoveIndex++;
        SetUpNextMove();
    }

    public void Deactivate()
    {
        Active = false;
        
        if (moveTarget != null)
        {
            // Spawned objects are destroyed, so a later SetUpNextMove creates fresh ones.
            Destroy(moveTarget.gameObject);
            moveTarget = null;
        }
        
        if (draggingHint != null)
        {
            Destroy(draggingHint.gameObject);
            draggingHint = null;
        }

        nextObject = null;
    }

    public void Reset()
    {
        nextMoveIndex = 0;
        // Active must be set before SetUpNextMove, which does nothing while inactive.
        Active = manager.levelInfo.IsTutorial;
        SetUpNextMove();
    }
}
