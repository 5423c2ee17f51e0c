/*
 * Declares the calls the ads layer needs: start-up with an app id, application volume and mute,
 * and iOS pause on background.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Interface for MobileAds class methods.
    public interface IMobileAdsClient
    {
        void Initialize(string appId);

        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);

        void SetiOSAppPauseOnBackground(bool pause);
    }
}
