using UnityEngine;

/// <summary>
/// A panel shown when a level starts; its button hides it.
/// </summary>
public class StartPanel : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
