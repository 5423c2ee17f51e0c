using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Interface for NativeAds plugin.
    public interface IAdLoaderClient
    {
        // Occurs when an ad fails to be loaded.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when an template-based native ad is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Results come back through OnAdFailedToLoad or OnCustomNativeTemplateAdLoaded, not a
        /// return value.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
