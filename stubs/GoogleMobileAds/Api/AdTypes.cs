// Stand-in for the ad plugin's types that the interfaces in src/GoogleMobileAds name; no ad is
// requested or loaded, and nothing in the game calls them.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
