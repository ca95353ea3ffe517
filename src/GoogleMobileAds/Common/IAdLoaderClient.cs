/*
 * Declares the client for native ad requests. A caller attaches handlers to the failure and
 * custom-template-loaded events and then calls LoadAd, since an event raised earlier reaches no
 * handler.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        // Occurs when the native ad failed to fetch.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when a custom native ad is fetched successfully.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Requests an ad.
        void LoadAd(AdRequest request);
    }
}
