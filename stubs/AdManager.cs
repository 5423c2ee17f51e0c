// Stand-in for the ad service: no ads are shown; it records whether the banner would show.
public class AdManager
{
    public static readonly AdManager instance = new AdManager();

    public bool isBannerShown;

    public void ShowAdMobBanner(bool show)
    {
        isBannerShown = show;
    }
}
