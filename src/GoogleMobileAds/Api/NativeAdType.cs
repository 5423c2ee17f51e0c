namespace GoogleMobileAds.Api
{
    /// <summary>
    /// NativeAdType defines the set of natives supported by this plugin. For more information about
    /// each native type, see the AdMob Native Ad guide.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// This native is of the custom template format (short video with as many assets clients
        /// want to write).
        /// </summary>
        CustomTemplate
    }
}
