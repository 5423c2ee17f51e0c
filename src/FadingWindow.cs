using System.Collections;
using UnityEngine;

/// <summary>
/// Shows a window by fading its CanvasGroup in, and hides it after fading out.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class FadingWindow : MonoBehaviour
{
    public float fadingTime = 0.3f;

    public void FadeIn()
    {
        if (!gameObject.activeSelf)
        {
            GetComponent<CanvasGroup>().alpha = 0f;
            gameObject.SetActive(true);
        }
        StopAllCoroutines();
        StartCoroutine(Fade(1f));
    }

    /// <summary>
    /// A window that is already hidden stays as it is.
    /// </summary>
    public void FadeOut()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        StopAllCoroutines();
        StartCoroutine(Fade(0f));
    }

    IEnumerator Fade(float targetAlpha)
    {
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
        float startAlpha = canvasGroup.alpha;
        for (float time = 0f; time < fadingTime; time += Time.deltaTime)
        {
            canvasGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, time / fadingTime);
            yield return null;
        }
        canvasGroup.alpha = targetAlpha;
        if (targetAlpha == 0f)
        {
            gameObject.SetActive(false);
        }
    }
}
