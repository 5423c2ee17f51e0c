using UnityEngine;

/// <summary>
/// Whatever a Bottle reports its drop to.
/// </summary>
public abstract class DroppingManager : MonoBehaviour
{
    public abstract void OnBottleDropped(Bottle bottle);
}
