using UnityEngine;

/// <summary>
/// A pointer sprite that shows a drag by moving from one end to the other and starting over, for
/// as long as it is enabled.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class DraggingHint : MonoBehaviour
{
    /// <summary>
    /// Trips from one end to the other per second.
    /// </summary>
    public float movingSpeed = 1f;

    Vector3 from;
    Vector3 to;
    float progress;

    public void SetEndpoints(Vector3 from, Vector3 to)
    {
        this.from = from;
        this.to = to;
        progress = 0f;
        transform.position = from;
    }

    void Update()
    {
        progress += movingSpeed * Time.deltaTime;
        if (progress > 1f)
        {
            progress = 0f;
        }
        transform.position = Vector3.Lerp(from, to, progress);
    }
}
