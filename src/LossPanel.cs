/*
 * A loss screen that fades in when shown; its replay button fades it out and asks the level
 * controller to restart.
 */
using UnityEngine;

[RequireComponent(typeof(FadingWindow))]
public class LossPanel : MonoBehaviour
{
    public BasicLevelInterface controller;
    FadingWindow fadingWindow;

    public void OnButtonReplay()
    {
        fadingWindow.FadeOut();
        controller.Replay();
    }

    public void OnShow()
    {
        gameObject.SetActive(true);
        fadingWindow.FadeIn();
    }

    void Awake()
    {
        fadingWindow = GetComponent<FadingWindow>();
    }
}
