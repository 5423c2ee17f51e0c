using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An image with an on and an off look.
/// </summary>
[RequireComponent(typeof(Image))]
public class SwitchableImage : MonoBehaviour {
    public Sprite switchedOn;
    public Sprite switchedOff;

    public void Switch(bool on)
    {
        GetComponent<Image>().sprite = on ? switchedOn : switchedOff;
    }
}
