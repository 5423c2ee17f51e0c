using System.Collections.Generic;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Abstract interface for the Google Mobile Ads custom native.
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Get the custom native ad template ID.
        /// </summary>
        /// <returns>Template id.</returns>
        string GetTemplateId();

        /// <summary>
        /// Get an image represented as a byte[] for the custom native ad template.
        /// </summary>
        /// <returns>The image as a byte[].</returns>
        /// <param name="key">Asset ID</param>
        /// <remarks>
        /// Use this method to load in memory an image asset that doesn't require to be displayed.
        /// To get the texture, use "Texture2D.LoadRawTextureData()" on the byte[] returned by
        /// this method.
        /// </remarks>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Get the available asset names for the custom native ad template.
        /// </summary>
        /// <returns>The available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text value for the given key for the custom native ad template.
        /// </summary>
        /// <returns>The text value.</returns>
        /// <param name="key">Key.</param>
        string GetText(string key);

        // Simulates a click on the custom native ad template for the given template key.
        void PerformClick(string assetName);

        // Record custom native ad template impression.
        void RecordImpression();
    }
}
