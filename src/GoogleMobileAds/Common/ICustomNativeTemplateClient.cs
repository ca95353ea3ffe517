/*
 * Declares the client for a loaded custom native template ad. It reads the template id, the asset
 * names, and text or raw image bytes by asset key, and it reports clicks on a named asset and
 * impressions.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        // Gets the template id.
        string GetTemplateId();

        // Gets an image asset.
        byte[] GetImageByteArray(string key);

        // Gets the list of available asset names.
        List<string> GetAvailableAssetNames();

        // Gets a text asset.
        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
