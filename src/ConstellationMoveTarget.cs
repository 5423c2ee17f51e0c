/*
 * Tracks whether one chosen 2D collider is inside this object's trigger; enters and exits by any
 * other collider are ignored. Assigning ExpectedOtherCollider clears the flag, so a collider
 * already inside counts only after a new enter event.
 */
using UnityEngine;

public class ConstellationMoveTarget : MonoBehaviour
{
    private Collider2D expectedOtherCollider;
    private bool isEntered;

    public Collider2D ExpectedOtherCollider
    {
        get { return expectedOtherCollider; }
        set
        {
            expectedOtherCollider = value;
            isEntered = false;
        }
    }
    
    public bool IsEntered
    {
        get { return isEntered; }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other == expectedOtherCollider)
        {
            isEntered = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other == expectedOtherCollider)
        {
            isEntered = false;
        }
    }
}
