// Stand-in for the ad service: no ads are shown; it records and logs whether the banner would
// show.
using UnityEngine;

public class AdManager
{
    public static readonly AdManager instance = new AdManager();

    public bool isBannerShown;

    public void ShowAdMobBanner(bool show)
    {
        isBannerShown = show;
        Debug.Log("AdManager: banner " + (show ? "shown" : "hidden"));
    }
}
